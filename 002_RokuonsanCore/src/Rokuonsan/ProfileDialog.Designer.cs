namespace Rokuonsan
{
	partial class ProfileDialog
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
			this.listBox_Profile = new System.Windows.Forms.ListBox();
			this.button_Delete = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox_Tuner = new System.Windows.Forms.ComboBox();
			this.button_TunerSetting = new System.Windows.Forms.Button();
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.button_Close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBox_Profile
			// 
			this.listBox_Profile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.listBox_Profile.FormattingEnabled = true;
			this.listBox_Profile.ItemHeight = 12;
			this.listBox_Profile.Location = new System.Drawing.Point(12, 12);
			this.listBox_Profile.Name = "listBox_Profile";
			this.listBox_Profile.Size = new System.Drawing.Size(180, 340);
			this.listBox_Profile.TabIndex = 0;
			this.listBox_Profile.SelectedIndexChanged += new System.EventHandler(this.listBox_Profile_SelectedIndexChanged);
			// 
			// button_Delete
			// 
			this.button_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button_Delete.Location = new System.Drawing.Point(117, 365);
			this.button_Delete.Name = "button_Delete";
			this.button_Delete.Size = new System.Drawing.Size(75, 23);
			this.button_Delete.TabIndex = 1;
			this.button_Delete.Text = "削除";
			this.button_Delete.UseVisualStyleBackColor = true;
			this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(200, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(61, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "チューナー";
			// 
			// comboBox_Tuner
			// 
			this.comboBox_Tuner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox_Tuner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Tuner.FormattingEnabled = true;
			this.comboBox_Tuner.Location = new System.Drawing.Point(265, 12);
			this.comboBox_Tuner.Name = "comboBox_Tuner";
			this.comboBox_Tuner.Size = new System.Drawing.Size(200, 20);
			this.comboBox_Tuner.TabIndex = 3;
			this.comboBox_Tuner.SelectionChangeCommitted += new System.EventHandler(this.comboBox_Tuner_SelectionChangeCommitted);
			// 
			// button_TunerSetting
			// 
			this.button_TunerSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button_TunerSetting.Location = new System.Drawing.Point(471, 11);
			this.button_TunerSetting.Name = "button_TunerSetting";
			this.button_TunerSetting.Size = new System.Drawing.Size(77, 23);
			this.button_TunerSetting.TabIndex = 4;
			this.button_TunerSetting.Text = "設定...";
			this.button_TunerSetting.UseVisualStyleBackColor = true;
			this.button_TunerSetting.Click += new System.EventHandler(this.button_TunerSetting_Click);
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.propertyGrid1.Location = new System.Drawing.Point(200, 40);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(348, 312);
			this.propertyGrid1.TabIndex = 5;
			this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
			// 
			// button_Close
			// 
			this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Close.Location = new System.Drawing.Point(473, 365);
			this.button_Close.Name = "button_Close";
			this.button_Close.Size = new System.Drawing.Size(75, 23);
			this.button_Close.TabIndex = 6;
			this.button_Close.Text = "閉じる";
			this.button_Close.UseVisualStyleBackColor = true;
			// 
			// ProfileDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Close;
			this.ClientSize = new System.Drawing.Size(560, 400);
			this.Controls.Add(this.button_Close);
			this.Controls.Add(this.propertyGrid1);
			this.Controls.Add(this.button_TunerSetting);
			this.Controls.Add(this.comboBox_Tuner);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button_Delete);
			this.Controls.Add(this.listBox_Profile);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProfileDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "プロファイルの編集";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ListBox listBox_Profile;
		private System.Windows.Forms.Button button_Delete;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox_Tuner;
		private System.Windows.Forms.Button button_TunerSetting;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Button button_Close;
	}
}
