using System;
using System.Windows.Forms;

namespace Rokuonsan
{
	/// <summary>
	/// バージョン情報を表示するフォーム
	/// </summary>
	public partial class VersionDialog : Form
	{
		/// <summary>
		/// <see cref="VersionDialog"/>の初期化を行います。
		/// </summary>
		public VersionDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// フォームが表示される前に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void VersionDialog_Load(object sender, EventArgs e)
		{
			this.label_Title.Text = MySettings.ApplicationVersionTitle;
			this.label_Copyright.Text = MySettings.Copyright;
			this.linkLabel_HomePage.Text = MySettings.HomePageAddress;
		}

		/// <summary>
		/// ホームページのリンクがクリックされた時に発生するイベント
		/// </summary>
		/// <param name="sender">イベントを発生させたオブジェクト</param>
		/// <param name="e">イベントデータを格納しているクラス</param>
		private void linkLabel_HomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			MySettings.ShowHomePage();
		}
	}
}
