namespace Rokuonsan
{
	partial class FileListViewColumnEditDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDown_FileDataNumber = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox_FileDataName = new DorteRa.Controls.FormTextBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FileDataNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(61, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "項目の番号";
			// 
			// numericUpDown_FileDataNumber
			// 
			this.numericUpDown_FileDataNumber.Location = new System.Drawing.Point(95, 12);
			this.numericUpDown_FileDataNumber.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.numericUpDown_FileDataNumber.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.numericUpDown_FileDataNumber.Name = "numericUpDown_FileDataNumber";
			this.numericUpDown_FileDataNumber.Size = new System.Drawing.Size(80, 19);
			this.numericUpDown_FileDataNumber.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(49, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "カラム名";
			// 
			// textBox_FileDataName
			// 
			this.textBox_FileDataName.Location = new System.Drawing.Point(95, 37);
			this.textBox_FileDataName.Name = "textBox_FileDataName";
			this.textBox_FileDataName.Size = new System.Drawing.Size(185, 19);
			this.textBox_FileDataName.TabIndex = 3;
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(124, 75);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 4;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(205, 75);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 5;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// FileListViewColumnEditDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(292, 110);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.textBox_FileDataName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numericUpDown_FileDataNumber);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileListViewColumnEditDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "カラムの編集";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileListViewColumnEditDialog_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FileDataNumber)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numericUpDown_FileDataNumber;
		private System.Windows.Forms.Label label2;
		private DorteRa.Controls.FormTextBox textBox_FileDataName;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
	}
}
