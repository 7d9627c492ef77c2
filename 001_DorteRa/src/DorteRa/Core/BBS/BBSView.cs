/*
 * A user control that fills its client area with light gray before the base painting, so Paint
 * handlers draw over it.
 */
using System.Windows.Forms;
using System.Drawing;

namespace DorteRa.Core.BBS
{
	public partial class BBSView : UserControl
	{
		public BBSView()
		{
			InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.FillRectangle(Brushes.LightGray, ClientRectangle);
			base.OnPaint(e);
		}
	}
}
