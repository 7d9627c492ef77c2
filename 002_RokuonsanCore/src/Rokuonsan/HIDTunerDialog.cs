/*
 * Lets the user pick a tuner number with one spin box limited to 0–99; callers preset or read it
 * through TunerNumber, and OK or Cancel closes the dialog with the matching DialogResult.
 */
using System;
using System.Windows.Forms;

namespace Rokuonsan
{
	/// <summary>
	/// 同じ機種のチューナが複数つながっている場合に、使うチューナの番号を選ぶフォーム
	/// </summary>
	public class HIDTunerDialog : Form
	{
		public HIDTunerDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// チューナの番号 (0 から、見つかった順) を得る、又は設定します。
		/// </summary>
		public int TunerNumber
		{
			get
			{
				return (int)this.numericUpDown_TunerNumber.Value;
			}
			set
			{
				// A value outside 0–99 makes NumericUpDown throw ArgumentOutOfRangeException.
				this.numericUpDown_TunerNumber.Value = value;
			}
		}

		#region 生成されたコード

		private void InitializeComponent()
		{
			this.label_TunerNumber = new System.Windows.Forms.Label();
			this.numericUpDown_TunerNumber = new System.Windows.Forms.NumericUpDown();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TunerNumber)).BeginInit();
			this.SuspendLayout();
			// 
			// label_TunerNumber
			// 
			this.label_TunerNumber.AutoSize = true;
			this.label_TunerNumber.Location = new System.Drawing.Point(12, 14);
			this.label_TunerNumber.Name = "label_TunerNumber";
			this.label_TunerNumber.Size = new System.Drawing.Size(71, 12);
			this.label_TunerNumber.TabIndex = 0;
			this.label_TunerNumber.Text = "チューナの番号";
			// 
			// numericUpDown_TunerNumber
			// 
			this.numericUpDown_TunerNumber.Location = new System.Drawing.Point(110, 12);
			this.numericUpDown_TunerNumber.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.numericUpDown_TunerNumber.Name = "numericUpDown_TunerNumber";
			this.numericUpDown_TunerNumber.Size = new System.Drawing.Size(80, 19);
			this.numericUpDown_TunerNumber.TabIndex = 1;
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(74, 47);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 2;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(155, 47);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 3;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// HIDTunerDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(242, 82);
			this.Controls.Add(this.label_TunerNumber);
			this.Controls.Add(this.numericUpDown_TunerNumber);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HIDTunerDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "チューナの設定";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_TunerNumber)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Label label_TunerNumber;
		private NumericUpDown numericUpDown_TunerNumber;
		private Button button_OK;
		private Button button_Cancel;
	}
}
