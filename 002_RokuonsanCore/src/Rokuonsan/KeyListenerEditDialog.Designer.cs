namespace Rokuonsan
{
	partial class KeyListenerEditDialog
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
			this.listView_KeyBind = new System.Windows.Forms.ListView();
			this.columnHeader_Action = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_Listener = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_Param = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox_Action = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox_Listener = new System.Windows.Forms.ComboBox();
			this.button_Add = new System.Windows.Forms.Button();
			this.button_Edit = new System.Windows.Forms.Button();
			this.button_Delete = new System.Windows.Forms.Button();
			this.button_Close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listView_KeyBind
			// 
			this.listView_KeyBind.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader_Action,
			this.columnHeader_Listener,
			this.columnHeader_Param});
			this.listView_KeyBind.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.listView_KeyBind.CheckBoxes = true;
			this.listView_KeyBind.FullRowSelect = true;
			this.listView_KeyBind.HideSelection = false;
			this.listView_KeyBind.Location = new System.Drawing.Point(12, 12);
			this.listView_KeyBind.MultiSelect = false;
			this.listView_KeyBind.Name = "listView_KeyBind";
			this.listView_KeyBind.Size = new System.Drawing.Size(496, 230);
			this.listView_KeyBind.TabIndex = 0;
			this.listView_KeyBind.UseCompatibleStateImageBehavior = false;
			this.listView_KeyBind.View = System.Windows.Forms.View.Details;
			this.listView_KeyBind.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_KeyBind_ItemChecked);
			this.listView_KeyBind.SelectedIndexChanged += new System.EventHandler(this.listView_KeyBind_SelectedIndexChanged);
			// 
			// columnHeader_Action
			// 
			this.columnHeader_Action.Text = "動作";
			this.columnHeader_Action.Width = 150;
			// 
			// columnHeader_Listener
			// 
			this.columnHeader_Listener.Text = "種類";
			this.columnHeader_Listener.Width = 140;
			// 
			// columnHeader_Param
			// 
			this.columnHeader_Param.Text = "設定";
			this.columnHeader_Param.Width = 180;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 255);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(25, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "動作";
			// 
			// comboBox_Action
			// 
			this.comboBox_Action.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.comboBox_Action.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Action.FormattingEnabled = true;
			this.comboBox_Action.Location = new System.Drawing.Point(47, 252);
			this.comboBox_Action.Name = "comboBox_Action";
			this.comboBox_Action.Size = new System.Drawing.Size(190, 20);
			this.comboBox_Action.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(250, 255);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(25, 12);
			this.label2.TabIndex = 3;
			this.label2.Text = "種類";
			// 
			// comboBox_Listener
			// 
			this.comboBox_Listener.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.comboBox_Listener.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Listener.FormattingEnabled = true;
			this.comboBox_Listener.Location = new System.Drawing.Point(285, 252);
			this.comboBox_Listener.Name = "comboBox_Listener";
			this.comboBox_Listener.Size = new System.Drawing.Size(223, 20);
			this.comboBox_Listener.TabIndex = 4;
			// 
			// button_Add
			// 
			this.button_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Add.Location = new System.Drawing.Point(271, 282);
			this.button_Add.Name = "button_Add";
			this.button_Add.Size = new System.Drawing.Size(75, 23);
			this.button_Add.TabIndex = 5;
			this.button_Add.Text = "追加...";
			this.button_Add.UseVisualStyleBackColor = true;
			this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
			// 
			// button_Edit
			// 
			this.button_Edit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Edit.Location = new System.Drawing.Point(352, 282);
			this.button_Edit.Name = "button_Edit";
			this.button_Edit.Size = new System.Drawing.Size(75, 23);
			this.button_Edit.TabIndex = 6;
			this.button_Edit.Text = "編集...";
			this.button_Edit.UseVisualStyleBackColor = true;
			this.button_Edit.Click += new System.EventHandler(this.button_Edit_Click);
			// 
			// button_Delete
			// 
			this.button_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Delete.Location = new System.Drawing.Point(433, 282);
			this.button_Delete.Name = "button_Delete";
			this.button_Delete.Size = new System.Drawing.Size(75, 23);
			this.button_Delete.TabIndex = 7;
			this.button_Delete.Text = "削除";
			this.button_Delete.UseVisualStyleBackColor = true;
			this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
			// 
			// button_Close
			// 
			this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Close.Location = new System.Drawing.Point(433, 315);
			this.button_Close.Name = "button_Close";
			this.button_Close.Size = new System.Drawing.Size(75, 23);
			this.button_Close.TabIndex = 8;
			this.button_Close.Text = "閉じる";
			this.button_Close.UseVisualStyleBackColor = true;
			// 
			// KeyListenerEditDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Close;
			this.ClientSize = new System.Drawing.Size(520, 350);
			this.Controls.Add(this.button_Close);
			this.Controls.Add(this.button_Delete);
			this.Controls.Add(this.button_Edit);
			this.Controls.Add(this.button_Add);
			this.Controls.Add(this.comboBox_Listener);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBox_Action);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listView_KeyBind);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "KeyListenerEditDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "キー設定";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ListView listView_KeyBind;
		private System.Windows.Forms.ColumnHeader columnHeader_Action;
		private System.Windows.Forms.ColumnHeader columnHeader_Listener;
		private System.Windows.Forms.ColumnHeader columnHeader_Param;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox_Action;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox_Listener;
		private System.Windows.Forms.Button button_Add;
		private System.Windows.Forms.Button button_Edit;
		private System.Windows.Forms.Button button_Delete;
		private System.Windows.Forms.Button button_Close;
	}
}
