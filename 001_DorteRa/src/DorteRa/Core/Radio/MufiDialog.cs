/*
 * A dialog for picking a station ID, with a preview. Each change to the combo box text rebuilds
 * the preview as a single station that uses that ID and the given program fetcher. List items have
 * the form "name:ID", and SelectID drops everything up to the last colon, so both a picked item
 * and a typed bare ID give the ID. The protected constructor lets a subclass supply its own title,
 * list and fetcher.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DorteRa.Core.Radio
{
	/// <summary>
	/// Mufiの放送局IDを選ぶダイアログ。選んだ局の番組を取得オブジェクトで試しに表示する。
	/// </summary>
	public class MufiDialog : Form
	{
		IRadioProgramGeter _geter;
		ComboBox comboBox_IDs = new ComboBox();
		RadioView radioView1 = new RadioView();
		Button button_OK = new Button();
		Button button_Cancel = new Button();

		/// <summary>選んだ局のID（Mufi なら例 "TBS-RADIO"）</summary>
		public string SelectID
		{
			get
			{
				// 一覧から選んだ項目は "局名:ID" なので ID の部分だけを返す
				string text = comboBox_IDs.Text.Trim();
				// "Station:ABC" gives "ABC"; using the last colon means a name containing colons
				// still works, and text with no colon is returned whole after trimming.
				int colon = text.LastIndexOf(':');
				return colon >= 0 ? text.Substring(colon + 1) : text;
			}
			set
			{
				// null becomes empty text. Changing Text raises TextChanged, which refreshes the
				// preview.
				comboBox_IDs.Text = value ?? "";
			}
		}

		public MufiDialog(IRadioProgramGeter geter)
			: this(geter, "Mufi放送局の選択", RadioView.MufiRadioStation.Select(st => st.Name + ":" + st.MufiID).ToArray())
		{
		}

		/// <summary>局の一覧 ("局名:ID") と取得オブジェクトを指定して初期化する。</summary>
		protected MufiDialog(IRadioProgramGeter geter, string title, string[] items)
		{
			if (geter == null)
				throw new ArgumentNullException("geter");
			_geter = geter;

			Text = title;
			ClientSize = new Size(260, 420);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.CenterParent;

			comboBox_IDs.Location = new Point(12, 12);
			comboBox_IDs.Width = 236;
			comboBox_IDs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBox_IDs.Items.AddRange(items);
			comboBox_IDs.TextChanged += new EventHandler(comboBox_IDs_TextChanged);

			radioView1.Location = new Point(12, 40);
			radioView1.Size = new Size(236, 336);
			radioView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			radioView1.BorderStyle = BorderStyle.Fixed3D;
			radioView1.ItemWidth = 200;

			button_OK.Text = "OK";
			button_OK.DialogResult = DialogResult.OK;
			button_OK.Location = new Point(92, 386);
			button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			button_Cancel.Text = "キャンセル";
			button_Cancel.DialogResult = DialogResult.Cancel;
			button_Cancel.Location = new Point(173, 386);
			button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			AcceptButton = button_OK;
			CancelButton = button_Cancel;

			Controls.AddRange(new Control[] { comboBox_IDs, radioView1, button_OK, button_Cancel });
		}

		/// <summary>入力が変わったら、その局だけを試しに表示する。</summary>
		private void comboBox_IDs_TextChanged(object sender, EventArgs e)
		{
			// The view is cleared first, so at most one station is shown. An empty entry, a blank
			// entry or one ending in a colon shows nothing.
			radioView1.Stations.Clear();
			if (!string.IsNullOrEmpty(SelectID))
			{
				// The same ID is passed to the station constructor and set as Option for the
				// fetcher.
				RadioView.RadioViewStation station = new RadioView.RadioViewStation(SelectID);
				station.Geter = _geter;
				station.Option = SelectID;
				radioView1.Stations.Add(station);
			}
		}
	}
}
