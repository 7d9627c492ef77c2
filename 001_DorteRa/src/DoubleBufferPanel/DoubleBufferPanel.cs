/*
 * UserControl that paints itself off-screen, in one pass during WM_PAINT, which reduces flicker on
 * redraw.
 */
using System.Windows.Forms;

namespace DoubleBufferPanel
{
    public class DoubleBufferPanel : UserControl
    {
        public DoubleBufferPanel()
        {
            this.SetStyle(ControlStyles.DoubleBuffer,true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
