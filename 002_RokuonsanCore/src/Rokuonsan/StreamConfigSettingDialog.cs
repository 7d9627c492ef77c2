using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Rokuonsan
{
    public partial class StreamConfigSettingDialog : Form
    {
        /// <summary>
        /// Entry in the drop-down list. The combo box shows the result of ToString, so Title is the
        /// text the user sees.
        /// </summary>
        private class ComboBoxItem
        {
            private string _title;

            /// <summary>
            /// Format bytes kept next to their title and handed back without being parsed.
            /// </summary>
            private byte[] _format;

            public string Title
            {
                get
                {
                    return _title;
                }
                set
                {
                    _title = value;
                }
            }

            public byte[] Format
            {
                get
                {
                    return _format;
                }
                set
                {
                    _format = value;
                }
            }

            public ComboBoxItem(string title)
            {
                Title = title;
            }

            public ComboBoxItem()
            {
            }

            /// <summary>
            /// The combo box calls this for its display text. A null Title shows as an empty entry.
            /// </summary>
            public override string ToString()
            {
                return Title;
            }
        }

        private partial class ComboBoxItemComparer : global::System.Collections.Generic.IComparer<ComboBoxItem>
        {
            public ComboBoxItemComparer()
            {
            }
        }

        private Button button_Cancel;
        private Button button_OK;
        private ComboBox comboBox_List;

        private StreamConfigHandle _streamConfig;
        private byte[] _format;
        private bool _setFormat;
        private List<ComboBoxItem> _list;
        /// <summary>
        /// If InitializeComponent throws, the partly built form is disposed before the exception
        /// leaves the constructor.
        /// </summary>
        public StreamConfigSettingDialog()
        {
            bool flag = false;
            try
            {
                this.InitializeComponent();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Stays null until something assigns _format.
        /// </summary>
        public byte[] Format
        {
            get
            {
                return _format;
            }
        }

        /// <summary>
        /// Releases the stream config handle when the dialog closes and clears the field, so a
        /// second close skips the release.
        /// </summary>
        private void StreamConfigSettingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_streamConfig != null)
            {
                System.IDisposable disposable = (System.IDisposable)(_streamConfig);

                if (disposable != null)
                {
                    disposable.Dispose();
                }

                _streamConfig = null;
            }
        }

        private void button_ACM_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Designer components are disposed only on the disposing path. base.Dispose runs in the
        /// finally block even if that step throws.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
