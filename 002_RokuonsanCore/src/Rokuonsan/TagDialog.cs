/*
 * Collects six tag fields in text boxes. The Tag property hides Control.Tag and builds a new
 * AudioTag from the current text on every read.
 */
using System;
using System.Windows.Forms;
using RokuonsanCore;

namespace Rokuonsan
{
	/// <summary>
	/// 録音するファイルのタグを入力するフォーム
	/// </summary>
	public partial class TagDialog : Form
	{
		/// <summary>
		/// <see cref="TagDialog"/>の初期化を行います。
		/// </summary>
		public TagDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 入力されたタグを取得します。
		/// </summary>
		public new AudioTag Tag
		{
			get
			{
				// The text is passed exactly as typed, so empty boxes give empty strings.
				return new AudioTag(this.textBox_Title.Text, this.textBox_Artist.Text, this.textBox_Album.Text, this.textBox_Genre.Text, this.textBox_Track.Text, this.textBox_Comments.Text);
			}
		}
	}
}
