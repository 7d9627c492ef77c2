/*
 * Text boxes for forms. FormTextBox selects all text when focus enters and on a double-click. When
 * Trim is on, it strips leading whitespace while the user types and both ends when focus is
 * elsewhere or leaves. FileNameTextBox also removes characters not allowed in file names or paths
 * as they appear, depending on TextInputMode.
 */
using System.IO;

namespace TextBoxExt
{
	public class FormTextBox : System.Windows.Forms.TextBox
	{
		[System.ComponentModel.DefaultValue(true)]
		public bool Trim { get; set; }

		public FormTextBox()
		{
            // DefaultValue only informs the designer, so the constructor sets the matching runtime
            // value.
            Trim = true;
            this.Enter += new System.EventHandler(FormTextBox_Enter);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(FormTextBox_MouseDoubleClick);
            this.TextChanged += new System.EventHandler(FormTextBox_TextChanged);
            this.Leave += new System.EventHandler(FormTextBox_Leave);
		}
        private void FormTextBox_Leave(object sender, System.EventArgs e)
        {
            if(Trim && this.Text != this.Text.Trim())
            {
                this.Text = this.Text.Trim();
            }
        }
        void FormTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if(Trim)
            {
                // Trailing spaces are kept while focused so that a space can be typed between
                // words; Leave finishes the trim.
                string newStr = this.Focused ? this.Text.TrimStart() : this.Text.Trim();
                if(newStr != this.Text)
                {
                    // Assigning Text resets the selection, so it is saved and restored; the
                    // positions are not shifted for removed characters. The assignment raises
                    // TextChanged again, but that pass finds nothing to trim.
                    int pos = this.SelectionStart;
                    int len = this.SelectionLength;
                    this.Text = newStr;
                    this.SelectionStart = pos;
                    this.SelectionLength = len;
                }
            }
        }

		private void FormTextBox_Enter(object sender, System.EventArgs e)
		{
			// Deferred with BeginInvoke so that the select-all runs after the Enter event's
			// processing has finished.
			BeginInvoke(new System.Windows.Forms.MethodInvoker(this.SelectAll));
		}
        void FormTextBox_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A double-click selects all unless everything is already selected.
            if(this.SelectionLength != this.Text.Length)
            {
                this.SelectAll();
            }
        }
	}

    public class FileNameTextBox : FormTextBox
    {
        /// <summary>
        /// The property has no initializer, but the enum's default value, FileName, matches the
        /// attribute.
        /// </summary>
        [System.ComponentModel.DefaultValue(InputMode.FileName)]
        public InputMode TextInputMode { get; set; }

        public FileNameTextBox()
        {
            TextChanged += new System.EventHandler(FileNameTextBox_TextChanged);
        }
        /// <summary>
        /// Runs after FormTextBox's trim handler because the base constructor subscribed first.
        /// FileName mode removes invalid file-name characters, Extension also removes dots, and
        /// Path removes only invalid path characters, so separators stay. Example: in Extension
        /// mode "t.xt" becomes "txt".
        /// </summary>
        private void FileNameTextBox_TextChanged(object sender, System.EventArgs e)
        {
            string newStr = Text;
            if(TextInputMode == InputMode.FileName || TextInputMode == InputMode.Extension)
            {
                foreach(char invalidChar in System.IO.Path.GetInvalidFileNameChars())
                {
                    newStr = newStr.Replace(invalidChar.ToString(), "");
                }
                if(TextInputMode == InputMode.Extension)
                {
                    newStr = newStr.Replace(".", "");
                }
            }
            else
            {
                foreach(char invalidChar in System.IO.Path.GetInvalidPathChars())
                {
                    newStr = newStr.Replace(invalidChar.ToString(), "");
                }
            }
            if(newStr != Text)
            {
                int pos = SelectionStart;
                int len = SelectionLength;
                Text = newStr;
                SelectionStart = pos;
                SelectionLength = len;
            }
        }

        public enum InputMode
        {
            FileName,
            Extension,
            Path,
        }
    }
}
