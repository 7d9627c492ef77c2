namespace Rokuonsan
{
	partial class TunerDialog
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
			this.listBox_Channel = new System.Windows.Forms.ListBox();
			this.button_Delete = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox_TunerMode = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDown_Channel = new System.Windows.Forms.NumericUpDown();
			this.button_Tune = new System.Windows.Forms.Button();
			this.button_Scan = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBox_Title = new DorteRa.Controls.FormTextBox();
			this.button_Add = new System.Windows.Forms.Button();
			this.button_Close = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Channel)).BeginInit();
			this.SuspendLayout();
			// 
			// listBox_Channel
			// 
			this.listBox_Channel.FormattingEnabled = true;
			this.listBox_Channel.ItemHeight = 12;
			this.listBox_Channel.Location = new System.Drawing.Point(12, 12);
			this.listBox_Channel.Name = "listBox_Channel";
			this.listBox_Channel.Size = new System.Drawing.Size(200, 244);
			this.listBox_Channel.TabIndex = 0;
			this.listBox_Channel.SelectedIndexChanged += new System.EventHandler(this.listBox_Channel_SelectedIndexChanged);
			// 
			// button_Delete
			// 
			this.button_Delete.Location = new System.Drawing.Point(137, 268);
			this.button_Delete.Name = "button_Delete";
			this.button_Delete.Size = new System.Drawing.Size(75, 23);
			this.button_Delete.TabIndex = 1;
			this.button_Delete.Text = "削除";
			this.button_Delete.UseVisualStyleBackColor = true;
			this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.button_Scan);
			this.groupBox1.Controls.Add(this.button_Tune);
			this.groupBox1.Controls.Add(this.numericUpDown_Channel);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.comboBox_TunerMode);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(220, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(188, 110);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "選局";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(37, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "モード";
			// 
			// comboBox_TunerMode
			// 
			this.comboBox_TunerMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_TunerMode.FormattingEnabled = true;
			this.comboBox_TunerMode.Location = new System.Drawing.Point(65, 18);
			this.comboBox_TunerMode.Name = "comboBox_TunerMode";
			this.comboBox_TunerMode.Size = new System.Drawing.Size(115, 20);
			this.comboBox_TunerMode.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 49);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(61, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "チャンネル";
			// 
			// numericUpDown_Channel
			// 
			this.numericUpDown_Channel.Location = new System.Drawing.Point(65, 46);
			this.numericUpDown_Channel.Maximum = new decimal(new int[] {
			2000000000,
			0,
			0,
			0});
			this.numericUpDown_Channel.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.numericUpDown_Channel.Name = "numericUpDown_Channel";
			this.numericUpDown_Channel.Size = new System.Drawing.Size(115, 19);
			this.numericUpDown_Channel.TabIndex = 3;
			// 
			// button_Tune
			// 
			this.button_Tune.Location = new System.Drawing.Point(105, 74);
			this.button_Tune.Name = "button_Tune";
			this.button_Tune.Size = new System.Drawing.Size(75, 23);
			this.button_Tune.TabIndex = 4;
			this.button_Tune.Text = "選局";
			this.button_Tune.UseVisualStyleBackColor = true;
			this.button_Tune.Click += new System.EventHandler(this.button_Tune_Click);
			// 
			// button_Scan
			// 
			this.button_Scan.Location = new System.Drawing.Point(24, 74);
			this.button_Scan.Name = "button_Scan";
			this.button_Scan.Size = new System.Drawing.Size(75, 23);
			this.button_Scan.TabIndex = 5;
			this.button_Scan.Text = "検索";
			this.button_Scan.UseVisualStyleBackColor = true;
			this.button_Scan.Click += new System.EventHandler(this.button_Scan_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.button_Add);
			this.groupBox2.Controls.Add(this.textBox_Title);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Location = new System.Drawing.Point(220, 130);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(188, 80);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "チャンネルの登録";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(10, 21);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(25, 12);
			this.label3.TabIndex = 0;
			this.label3.Text = "名前";
			// 
			// textBox_Title
			// 
			this.textBox_Title.Location = new System.Drawing.Point(65, 18);
			this.textBox_Title.Name = "textBox_Title";
			this.textBox_Title.Size = new System.Drawing.Size(115, 19);
			this.textBox_Title.TabIndex = 1;
			// 
			// button_Add
			// 
			this.button_Add.Location = new System.Drawing.Point(105, 46);
			this.button_Add.Name = "button_Add";
			this.button_Add.Size = new System.Drawing.Size(75, 23);
			this.button_Add.TabIndex = 2;
			this.button_Add.Text = "追加";
			this.button_Add.UseVisualStyleBackColor = true;
			this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
			// 
			// button_Close
			// 
			this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Close.Location = new System.Drawing.Point(333, 268);
			this.button_Close.Name = "button_Close";
			this.button_Close.Size = new System.Drawing.Size(75, 23);
			this.button_Close.TabIndex = 4;
			this.button_Close.Text = "閉じる";
			this.button_Close.UseVisualStyleBackColor = true;
			// 
			// TunerDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Close;
			this.ClientSize = new System.Drawing.Size(420, 303);
			this.Controls.Add(this.button_Close);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.button_Delete);
			this.Controls.Add(this.listBox_Channel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TunerDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "チャンネルの編集";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Channel)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ListBox listBox_Channel;
		private System.Windows.Forms.Button button_Delete;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox_TunerMode;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numericUpDown_Channel;
		private System.Windows.Forms.Button button_Tune;
		private System.Windows.Forms.Button button_Scan;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private DorteRa.Controls.FormTextBox textBox_Title;
		private System.Windows.Forms.Button button_Add;
		private System.Windows.Forms.Button button_Close;
	}
}
