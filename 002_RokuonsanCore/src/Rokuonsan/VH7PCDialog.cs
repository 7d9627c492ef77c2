/*
 * Settings dialog with checkboxes for Auto/Mono selection, speaker muting and automatic power-off
 * after a delay of 0 to 60 seconds; callers set its properties, show it, and read them back.
 * Checkbox handlers enable or disable the dependent combo box and delay controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rokuonsan
{
	public class VH7PCDialog : Form
	{
		/// <summary>
		/// If InitializeComponent throws, the partly built form is disposed before the exception
		/// propagates.
		/// </summary>
		public VH7PCDialog()
		{
			bool initialized = false;
			try
			{
				InitializeComponent();
				initialized = true;
			}
			finally
			{
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}
		private void VH7PCDialog_Load(object sender, EventArgs e)
		{

		}

		private void OnDispose()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}

		#region 生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.checkBox_AutoPowerOff = new System.Windows.Forms.CheckBox();
			this.checkBox_Mute = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDown_PowerOff = new System.Windows.Forms.NumericUpDown();
			this.label_PowerOff = new System.Windows.Forms.Label();
			this.comboBox_Auto = new System.Windows.Forms.ComboBox();
			this.checkBox_Auto = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PowerOff)).BeginInit();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(309, 127);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 7;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(390, 127);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 8;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// checkBox_AutoPowerOff
			// 
			this.checkBox_AutoPowerOff.AutoSize = true;
			this.checkBox_AutoPowerOff.Location = new System.Drawing.Point(12, 70);
			this.checkBox_AutoPowerOff.Name = "checkBox_AutoPowerOff";
			this.checkBox_AutoPowerOff.Size = new System.Drawing.Size(190, 16);
			this.checkBox_AutoPowerOff.TabIndex = 4;
			this.checkBox_AutoPowerOff.Text = "チューナの終了と同時に電源を切る";
			this.checkBox_AutoPowerOff.UseVisualStyleBackColor = true;
			this.checkBox_AutoPowerOff.CheckedChanged += new System.EventHandler(this.checkBox_AutoPowerOff_CheckedChanged);
			// 
			// checkBox_Mute
			// 
			this.checkBox_Mute.AutoSize = true;
			this.checkBox_Mute.Location = new System.Drawing.Point(12, 36);
			this.checkBox_Mute.Name = "checkBox_Mute";
			this.checkBox_Mute.Size = new System.Drawing.Size(138, 16);
			this.checkBox_Mute.TabIndex = 2;
			this.checkBox_Mute.Text = "スピーカの音量を0にする";
			this.checkBox_Mute.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(149, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(324, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "*スピーカの出力をONにしてると、本体のファンが動作しやすくなるため";
			// 
			// numericUpDown_PowerOff
			// 
			this.numericUpDown_PowerOff.Location = new System.Drawing.Point(151, 92);
			this.numericUpDown_PowerOff.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.numericUpDown_PowerOff.Name = "numericUpDown_PowerOff";
			this.numericUpDown_PowerOff.Size = new System.Drawing.Size(120, 19);
			this.numericUpDown_PowerOff.TabIndex = 5;
			// 
			// label_PowerOff
			// 
			this.label_PowerOff.AutoSize = true;
			this.label_PowerOff.Location = new System.Drawing.Point(277, 94);
			this.label_PowerOff.Name = "label_PowerOff";
			this.label_PowerOff.Size = new System.Drawing.Size(92, 12);
			this.label_PowerOff.TabIndex = 6;
			this.label_PowerOff.Text = "秒後に電源を切る";
			// 
			// comboBox_Auto
			// 
			this.comboBox_Auto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Auto.FormattingEnabled = true;
			this.comboBox_Auto.Items.AddRange(new object[] {
            "Mono",
            "Auto"});
			this.comboBox_Auto.Location = new System.Drawing.Point(151, 10);
			this.comboBox_Auto.Name = "comboBox_Auto";
			this.comboBox_Auto.Size = new System.Drawing.Size(121, 20);
			this.comboBox_Auto.TabIndex = 1;
			// 
			// checkBox_Auto
			// 
			this.checkBox_Auto.AutoSize = true;
			this.checkBox_Auto.Checked = true;
			this.checkBox_Auto.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_Auto.Location = new System.Drawing.Point(12, 12);
			this.checkBox_Auto.Name = "checkBox_Auto";
			this.checkBox_Auto.Size = new System.Drawing.Size(133, 16);
			this.checkBox_Auto.TabIndex = 9;
			this.checkBox_Auto.Text = "Auto/Monoを設定する";
			this.checkBox_Auto.UseVisualStyleBackColor = true;
			this.checkBox_Auto.CheckedChanged += new System.EventHandler(this.checkBox_Auto_CheckedChanged);
			// 
			// VH7PCDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(483, 162);
			this.Controls.Add(this.checkBox_Auto);
			this.Controls.Add(this.comboBox_Auto);
			this.Controls.Add(this.label_PowerOff);
			this.Controls.Add(this.numericUpDown_PowerOff);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.checkBox_Mute);
			this.Controls.Add(this.checkBox_AutoPowerOff);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VH7PCDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "VH7PCの設定";
			this.Load += new System.EventHandler(this.VH7PCDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PowerOff)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Button button_OK;
		private Button button_Cancel;
		private CheckBox checkBox_AutoPowerOff;
		private CheckBox checkBox_Mute;
		private Label label1;
		private NumericUpDown numericUpDown_PowerOff;
		private Label label_PowerOff;
		private ComboBox comboBox_Auto;
		private CheckBox checkBox_Auto;
		private System.ComponentModel.Container components;
	
		private void button_OK_Click(object sender, EventArgs e)
		{

		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{

		}

		public bool AutoPowerOff
		{
			get
			{
				return this.checkBox_AutoPowerOff.Checked;
			}
			set
			{
				this.checkBox_AutoPowerOff.Checked = value;
			}
		}

		public int PowerOffInterval
		{
			get
			{
				return (int)this.numericUpDown_PowerOff.Value;
			}
			// NumericUpDown rejects values outside 0..60 with ArgumentOutOfRangeException. Enabled
			// state is resynced here because CheckedChanged fires only on a change, so a box that
			// stays unchecked would otherwise leave the delay controls enabled.
			set
			{
				decimal num = (decimal)value;
				this.numericUpDown_PowerOff.Value = num;

				this.label_PowerOff.Enabled = this.checkBox_AutoPowerOff.Checked;
				this.numericUpDown_PowerOff.Enabled = this.checkBox_AutoPowerOff.Checked;
			}
		}

		public bool Mute
		{
			get
			{
				return this.checkBox_Mute.Checked;
			}
			set
			{
				this.checkBox_Mute.Checked = value;
			}
		}

		public bool SetAuto
		{
			get
			{
				return this.checkBox_Auto.Checked;
			}
			set
			{
				this.checkBox_Auto.Checked = value;
			}
		}

		/// <summary>
		/// Index 1 is Auto and 0 is Mono; with no selection (-1) the getter returns false.
		/// </summary>
		public bool Auto
		{
			get
			{
				return (this.comboBox_Auto.SelectedIndex == 1 ? (true) : (false));
			}
			set
			{
				this.comboBox_Auto.SelectedIndex = (value ? (1) : (0));
			}
		}

		private void checkBox_Auto_CheckedChanged(object sender, EventArgs e)
		{
			this.comboBox_Auto.Enabled = this.checkBox_Auto.Checked;
		}

		private void checkBox_AutoPowerOff_CheckedChanged(object sender, EventArgs e)
		{
			this.label_PowerOff.Enabled = this.checkBox_AutoPowerOff.Checked;
			this.numericUpDown_PowerOff.Enabled = this.checkBox_AutoPowerOff.Checked;
		}

		/// <summary>
		/// OnDispose releases the components first; base.Dispose runs in finally, so it happens
		/// even if that throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.OnDispose();
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
			else
			{
				base.Dispose(disposing);
			}
		}


	}
}
