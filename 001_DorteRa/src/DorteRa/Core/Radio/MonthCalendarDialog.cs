/*
 * Borderless pop-up that holds one MonthCalendar limited to a single day and closes itself as soon
 * as it loses focus. Picking a date or pressing Enter raises DateSelected before closing, so
 * handlers can still read Date, which reads and writes the calendar's SelectionStart.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorteRa.Core.Radio
{
	public class MonthCalendarDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MonthCalendar monthCalendar1;
		public MonthCalendarDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
			this.SuspendLayout();
			// 
			// monthCalendar1
			// 
			this.monthCalendar1.Location = new System.Drawing.Point(0, 0);
			this.monthCalendar1.MaxSelectionCount = 1;
			this.monthCalendar1.Name = "monthCalendar1";
			this.monthCalendar1.TabIndex = 0;
			this.monthCalendar1.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar1_DateSelected);
			this.monthCalendar1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.monthCalendar1_KeyPress);
			// 
			// MonthCalendarDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(137, 145);
			this.Controls.Add(this.monthCalendar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "MonthCalendarDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "MonthCalendarDialog";
			this.Deactivate += new System.EventHandler(this.MonthCalendarDialog_Deactivate);
			this.Load += new System.EventHandler(this.MonthCalendarDialog_Load);
			this.ResumeLayout(false);
		}
		#endregion

		public DateTime Date
		{
			get{return monthCalendar1.SelectionStart;}
			set{monthCalendar1.SelectionStart = value;}
		}
		private void MonthCalendarDialog_Load(object sender, System.EventArgs e)
		{
			// Sizing the form to the calendar at load removes any margin around it.
			Size = monthCalendar1.Size;
		}

		public event EventHandler DateSelected;

		private void MonthCalendarDialog_Deactivate(object sender, System.EventArgs e)
		{
			// Clicking outside the pop-up dismisses it without raising DateSelected.
			this.Close();
		}

		private void monthCalendar1_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
			if(this.DateSelected != null)
				this.DateSelected(this,new EventArgs());
			this.Close();
		}

		private void monthCalendar1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter confirms the date currently highlighted, even when it was reached by arrow
			// keys and never clicked.
			if(e.KeyChar == '\r')
			{
				if(this.DateSelected != null)
					this.DateSelected(this,new EventArgs());
				this.Close();
			}
		}
	}
}
