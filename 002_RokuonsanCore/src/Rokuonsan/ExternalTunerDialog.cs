/*
 * Settings dialog whose six properties read and write its controls directly. Callers set the
 * values before showing it and read them back after it closes. OK and Cancel close it through
 * their DialogResult, and Enter and Esc map to them through AcceptButton and CancelButton.
 */
using System;
using System.Windows.Forms;

namespace Rokuonsan
{
	/// <summary>
	/// 外部チューナ (選局を外部のコマンドで行うチューナ) を設定するフォーム。
	/// コマンドの {0} にモードの書式が入り、モードの書式の {0} に周波数(Hz)かチャンネルが入ります。
	/// </summary>
	public class ExternalTunerDialog : Form
	{
		public ExternalTunerDialog()
		{
			// Must run before any property is used, because each property dereferences a control
			// field that stays null until then.
			InitializeComponent();
		}

		/// <summary>
		/// 選局する際に実行するコマンドの書式文字列を得る、又は設定します。
		/// </summary>
		public string CommandText
		{
			get
			{
				// Returned exactly as typed; nothing checks that the {0} placeholder is present.
				return this.textBox_Command.Text;
			}
			set
			{
				this.textBox_Command.Text = value;
			}
		}

		/// <summary>
		/// AMを選局する際の書式文字列を得る、又は設定します。
		/// </summary>
		public string AMText
		{
			get
			{
				return this.textBox_AM.Text;
			}
			set
			{
				this.textBox_AM.Text = value;
			}
		}

		/// <summary>
		/// FMを選局する際の書式文字列を得る、又は設定します。
		/// </summary>
		public string FMText
		{
			get
			{
				return this.textBox_FM.Text;
			}
			set
			{
				this.textBox_FM.Text = value;
			}
		}

		/// <summary>
		/// 短波を選局する際の書式文字列を得る、又は設定します。
		/// </summary>
		public string SWText
		{
			get
			{
				return this.textBox_SW.Text;
			}
			set
			{
				this.textBox_SW.Text = value;
			}
		}

		/// <summary>
		/// TVを選局する際の書式文字列を得る、又は設定します。
		/// </summary>
		public string TVText
		{
			get
			{
				return this.textBox_TV.Text;
			}
			set
			{
				this.textBox_TV.Text = value;
			}
		}

		/// <summary>
		/// 選局の際にコマンドの終了を待つかどうかを得る、又は設定します。
		/// </summary>
		public bool WaitCommand
		{
			get
			{
				// True when the check box is ticked; it starts unticked until a value is assigned.
				return this.checkBox_WaitCommand.Checked;
			}
			set
			{
				this.checkBox_WaitCommand.Checked = value;
			}
		}

		#region 生成されたコード

		private void InitializeComponent()
		{
			this.label_Command = new System.Windows.Forms.Label();
			this.textBox_Command = new System.Windows.Forms.TextBox();
			this.label_AM = new System.Windows.Forms.Label();
			this.textBox_AM = new System.Windows.Forms.TextBox();
			this.label_FM = new System.Windows.Forms.Label();
			this.textBox_FM = new System.Windows.Forms.TextBox();
			this.label_SW = new System.Windows.Forms.Label();
			this.textBox_SW = new System.Windows.Forms.TextBox();
			this.label_TV = new System.Windows.Forms.Label();
			this.textBox_TV = new System.Windows.Forms.TextBox();
			this.checkBox_WaitCommand = new System.Windows.Forms.CheckBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Command
			// 
			this.label_Command.AutoSize = true;
			this.label_Command.Location = new System.Drawing.Point(12, 15);
			this.label_Command.Name = "label_Command";
			this.label_Command.TabIndex = 0;
			this.label_Command.Text = "コマンド";
			// 
			// textBox_Command
			// 
			this.textBox_Command.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_Command.Location = new System.Drawing.Point(90, 12);
			this.textBox_Command.Name = "textBox_Command";
			this.textBox_Command.Size = new System.Drawing.Size(370, 19);
			this.textBox_Command.TabIndex = 1;
			// 
			// label_AM
			// 
			this.label_AM.AutoSize = true;
			this.label_AM.Location = new System.Drawing.Point(12, 42);
			this.label_AM.Name = "label_AM";
			this.label_AM.TabIndex = 2;
			this.label_AM.Text = "AMの書式";
			// 
			// textBox_AM
			// 
			this.textBox_AM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_AM.Location = new System.Drawing.Point(90, 39);
			this.textBox_AM.Name = "textBox_AM";
			this.textBox_AM.Size = new System.Drawing.Size(370, 19);
			this.textBox_AM.TabIndex = 3;
			// 
			// label_FM
			// 
			this.label_FM.AutoSize = true;
			this.label_FM.Location = new System.Drawing.Point(12, 69);
			this.label_FM.Name = "label_FM";
			this.label_FM.TabIndex = 4;
			this.label_FM.Text = "FMの書式";
			// 
			// textBox_FM
			// 
			this.textBox_FM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_FM.Location = new System.Drawing.Point(90, 66);
			this.textBox_FM.Name = "textBox_FM";
			this.textBox_FM.Size = new System.Drawing.Size(370, 19);
			this.textBox_FM.TabIndex = 5;
			// 
			// label_SW
			// 
			this.label_SW.AutoSize = true;
			this.label_SW.Location = new System.Drawing.Point(12, 96);
			this.label_SW.Name = "label_SW";
			this.label_SW.TabIndex = 6;
			this.label_SW.Text = "短波の書式";
			// 
			// textBox_SW
			// 
			this.textBox_SW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_SW.Location = new System.Drawing.Point(90, 93);
			this.textBox_SW.Name = "textBox_SW";
			this.textBox_SW.Size = new System.Drawing.Size(370, 19);
			this.textBox_SW.TabIndex = 7;
			// 
			// label_TV
			// 
			this.label_TV.AutoSize = true;
			this.label_TV.Location = new System.Drawing.Point(12, 123);
			this.label_TV.Name = "label_TV";
			this.label_TV.TabIndex = 8;
			this.label_TV.Text = "TVの書式";
			// 
			// textBox_TV
			// 
			this.textBox_TV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_TV.Location = new System.Drawing.Point(90, 120);
			this.textBox_TV.Name = "textBox_TV";
			this.textBox_TV.Size = new System.Drawing.Size(370, 19);
			this.textBox_TV.TabIndex = 9;
			// 
			// checkBox_WaitCommand
			// 
			this.checkBox_WaitCommand.AutoSize = true;
			this.checkBox_WaitCommand.Location = new System.Drawing.Point(12, 147);
			this.checkBox_WaitCommand.Name = "checkBox_WaitCommand";
			this.checkBox_WaitCommand.TabIndex = 10;
			this.checkBox_WaitCommand.Text = "コマンドの終了を待つ";
			this.checkBox_WaitCommand.UseVisualStyleBackColor = true;
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(304, 177);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 11;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(385, 177);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 12;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// ExternalTunerDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(472, 212);
			this.Controls.Add(this.label_Command);
			this.Controls.Add(this.textBox_Command);
			this.Controls.Add(this.label_AM);
			this.Controls.Add(this.textBox_AM);
			this.Controls.Add(this.label_FM);
			this.Controls.Add(this.textBox_FM);
			this.Controls.Add(this.label_SW);
			this.Controls.Add(this.textBox_SW);
			this.Controls.Add(this.label_TV);
			this.Controls.Add(this.textBox_TV);
			this.Controls.Add(this.checkBox_WaitCommand);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExternalTunerDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "外部チューナの設定";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// Assigned only in InitializeComponent, which creates each control once per dialog.
		/// </summary>
		private Label label_Command;
		private TextBox textBox_Command;
		private Label label_AM;
		private TextBox textBox_AM;
		private Label label_FM;
		private TextBox textBox_FM;
		private Label label_SW;
		private TextBox textBox_SW;
		private Label label_TV;
		private TextBox textBox_TV;
		private CheckBox checkBox_WaitCommand;
		private Button button_OK;
		private Button button_Cancel;
	}
}
