/*
 * User control that paints through an off-screen buffer to reduce flicker.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Radio
{
    class DoubleBufferPanel : UserControl
    {
        public DoubleBufferPanel()
        {
            InitializeComponent();

            // Together these styles make the control paint itself only during WM_PAINT, with no
            // separate background erase, into a buffer that is then copied to the screen.
            this.SetStyle(
                ControlStyles.DoubleBuffer |
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // DoubleBufferPanel
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DoubleBufferPanel";
            this.ResumeLayout(false);

        }
    }
}
