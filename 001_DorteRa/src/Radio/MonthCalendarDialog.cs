/*
 * Borderless popup form that shows a single-date calendar and exposes the chosen day through Date.
 * Clicking a date or pressing Enter raises DateSelected and then closes the form. Losing focus
 * closes it without raising the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace DorteRa.Core.Radio
{
    public partial class MonthCalendarDialog : Form
    {
        public DateTime Date
        {
            get { return this.monthCalendar1.SelectionStart; }
            set { this.monthCalendar1.SelectionStart = value; }
        }

        public MonthCalendarDialog()
        {
            InitializeComponent();
        }

        private void MonthCalendarDialog_Load(object sender, EventArgs e)
        {
            // Resizes the form to the calendar control's own size, which replaces the ClientSize
            // set in InitializeComponent.
            this.Size = this.monthCalendar1.Size;
        }

        private void MonthCalendarDialog_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }

        private void monthCalendar1_DateSelected(object sender, DateRangeEventArgs e)
        {
            if (DateSelected != null)
            {
                this.DateSelected(this, new EventArgs());
            }
            this.Close();
        }

        private void monthCalendar1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress reports the Enter key as '\r'.
            if (e.KeyChar == '\r')
            {
                if (DateSelected != null)
                {
                    this.DateSelected(this, new EventArgs());
                }
                this.Close();
            }
        }

        public event EventHandler DateSelected;
    }
}
