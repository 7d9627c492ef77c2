using System;
using System.Windows.Forms;

namespace Rokuonsan
{
	/// <summary>
	/// ファイルリストに表示するカラムを入力するフォーム
	/// </summary>
	public partial class FileListViewColumnEditDialog : Form
	{
		/// <summary>
		/// <see cref="FileListViewColumnEditDialog"/>の初期化を行います。
		/// </summary>
		public FileListViewColumnEditDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// カラムに表示するファイルの項目の番号を取得します。
		/// </summary>
		public int FileDataNumber
		{
			get
			{
				return (int)this.numericUpDown_FileDataNumber.Value;
			}
		}

		/// <summary>
		/// カラム名を取得します。
		/// </summary>
		public string FileDataName
		{
			get
			{
				return this.textBox_FileDataName.Text;
			}
		}

		/// <summary>
		/// フォームが閉じられる前に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void FileListViewColumnEditDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK && string.IsNullOrEmpty(this.FileDataName))
			{
				// FormClosing から投げると Mono ではダイアログが閉じられなくなるので、ここで知らせる
				e.Cancel = true;
				MySettings.MyThreadException(new RokuonsanFormException("カラム名を入力してください。"), true);
			}
		}
	}
}
