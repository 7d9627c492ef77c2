/*
 * Shows stream formats in a details list with bitrate, sampling rate, channel, bit-depth and
 * detail columns, sorted ascending and limited to one selected row. The dialog closes with an OK
 * or Cancel result. The form owns a StreamConfig and its designer components, and Free releases
 * both when it is disposed with disposing true. Format exposes the stored format bytes, which stay
 * null until assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Rokuonsan
{
	public partial class StreamConfigDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.ListView listView1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Owned by this form. Free disposes it and clears the field, so a second Free skips it
        /// instead of disposing it twice.
        /// </summary>
        private StreamConfig _streamConfig = null;

        private byte[] _format = null;
        private bool _setFormat = false;
     

        public StreamConfigDialog()
        {
            //
            // Windows Form デザイナ サポートに必要です。
            //
            bool initialized = false;
            // If InitializeComponent throws, the finally block disposes the partly built form
            // before the exception leaves the constructor.
            try
            {
                InitializeComponent();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                    base.Dispose(true);
            }
        }

		/// <summary>
		/// 使用されているリソースに後始末をします。
		/// </summary>
		private void Free()
		{
			if( components != null )
				components.Dispose();
            if (_streamConfig != null)
            {
                _streamConfig.Dispose();
                _streamConfig = null;
            }

		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで修正しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.ColumnHeader col_bitrate = null;
            System.Windows.Forms.ColumnHeader col_freq = null;
            System.Windows.Forms.ColumnHeader col_chan = null;
            System.Windows.Forms.ColumnHeader col_bit = null;
            System.Windows.Forms.ColumnHeader col_detail = null;
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            col_bitrate = new System.Windows.Forms.ColumnHeader();
            col_freq = new System.Windows.Forms.ColumnHeader();
            col_chan = new System.Windows.Forms.ColumnHeader();
            col_bit = new System.Windows.Forms.ColumnHeader();
            col_detail = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // col_bitrate
            // 
            col_bitrate.Text = "ビットレート";
            col_bitrate.Width = 77;
            // 
            // col_freq
            // 
            col_freq.Text = "サンプリングレート";
            col_freq.Width = 100;
            // 
            // col_chan
            // 
            col_chan.Text = "チャンネル";
            col_chan.Width = 64;
            // 
            // col_bit
            // 
            col_bit.Text = "ビット数";
            col_bit.Width = 56;
            // 
            // col_detail
            // 
            col_detail.Text = "詳細";
            col_detail.Width = 265;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            System.Drawing.Point point2;
            point2 = new System.Drawing.Point(433, 283);
            this.button_OK.Location = point2;
            this.button_OK.Name = "button_OK";
            System.Drawing.Size size2;
            size2 = new System.Drawing.Size(75, 23);
            this.button_OK.Size = size2;
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            System.Drawing.Point point4;
            point4 = new System.Drawing.Point(514, 283);
            this.button_Cancel.Location = point4;
            this.button_Cancel.Name = "button_Cancel";
            System.Drawing.Size size4;
            size4 = new System.Drawing.Size(75, 23);
            this.button_Cancel.Size = size4;
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "キャンセル";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            System.Windows.Forms.ColumnHeader[] t0;
            t0 = new System.Windows.Forms.ColumnHeader[5];
            t0[0] = col_bitrate;
            t0[1] = col_freq;
            t0[2] = col_chan;
            t0[3] = col_bit;
            t0[4] = col_detail;
            this.listView1.Columns.AddRange(t0);
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            System.Drawing.Point point6;
            point6 = new System.Drawing.Point(12, 12);
            this.listView1.Location = point6;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            System.Drawing.Size size6;
            size6 = new System.Drawing.Size(577, 265);
            this.listView1.Size = size6;
            this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // StreamConfigDialog
            // 
            this.AcceptButton = this.button_OK;
            System.Drawing.SizeF size0;
            size0 = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleDimensions = size0;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            System.Drawing.Size size8;
            size8 = new System.Drawing.Size(601, 318);
            this.ClientSize = size8;
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StreamConfigDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StreamConfigオプション";
            this.Load += new System.EventHandler(this.StreamConfigDialog_Load);
            this.ResumeLayout(false);

		}
		#endregion

        public byte[] Format
        {
            get { return _format; }
        }

        private void StreamConfigDialog_Load(object sender, System.EventArgs e)
        {
            // The custom sorter is attached on Load. Because Sorting is already Ascending, the
            // list is ordered through ListViewItemComparer from then on.
            listView1.ListViewItemSorter = new ListViewItemComparer();
        }


        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // base.Dispose runs in finally, so the form itself is still released even if
                    // Free throws.
                    Free();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
                base.Dispose(disposing);

        }

        private partial class ListViewItemComparer : System.Collections.IComparer
        {
            public ListViewItemComparer()
            {
            }
        }
	}

}
