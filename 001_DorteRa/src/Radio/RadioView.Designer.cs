namespace DorteRa.Core.Radio {
    partial class RadioView {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.doubleBufferPanel1 = new DorteRa.Controls.DoubleBufferPanel();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 60000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // doubleBufferPanel1
            // 
            this.doubleBufferPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleBufferPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.doubleBufferPanel1.Location = new System.Drawing.Point(20, 20);
            this.doubleBufferPanel1.Name = "doubleBufferPanel1";
            this.doubleBufferPanel1.Size = new System.Drawing.Size(242, 214);
            this.doubleBufferPanel1.TabIndex = 0;
            this.doubleBufferPanel1.DoubleClick += new System.EventHandler(this.doubleBufferPanel1_DoubleClick);
            this.doubleBufferPanel1.MouseLeave += new System.EventHandler(this.doubleBufferPanel1_MouseLeave);
            this.doubleBufferPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.doubleBufferPanel1_Paint);
            this.doubleBufferPanel1.Click += new System.EventHandler(this.doubleBufferPanel1_Click);
            this.doubleBufferPanel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.doubleBufferPanel1_MouseMove);
            this.doubleBufferPanel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.doubleBufferPanel1_MouseDoubleClick);
            this.doubleBufferPanel1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.doubleBufferPanel1_Scroll);
            this.doubleBufferPanel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.doubleBufferPanel1_MouseClick);
            this.doubleBufferPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.doubleBufferPanel1_MouseDown);
            this.doubleBufferPanel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.doubleBufferPanel1_MouseUp);
            // 
            // RadioView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.doubleBufferPanel1);
            this.MinimumSize = new System.Drawing.Size(20, 20);
            this.Name = "RadioView";
            this.Size = new System.Drawing.Size(262, 234);
            this.Load += new System.EventHandler(this.RadioView_Load);
            this.MouseLeave += new System.EventHandler(this.RadioView_MouseLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RadioView_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RadioView_MouseMove);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RadioView_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RadioView_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RadioView_MouseUp);
            this.ResumeLayout(false);
        }

        #endregion

        private DorteRa.Controls.DoubleBufferPanel doubleBufferPanel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timer1;
    }
}
