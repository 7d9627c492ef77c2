/*
 * Computes the width a spring-enabled tool strip item should take so that it fills the strip's
 * leftover horizontal space, shared equally among all spring items not in the overflow menu. Each
 * Ex control's GetPreferredSize override passes its base preferred size here. It gets back either
 * that size unchanged or the same size with its width replaced by the leftover share.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DorteRa.Controls
{
    public class SpringToolStripControlUtility
    {
        /// <summary>
        /// Looks up DesignMode by reflection with both public and non-public flags. If no such
        /// property is found, the method reports design mode, which makes GetPreferredSize return
        /// the base size unchanged.
        /// </summary>
        private static bool GetDesignMode<T>(T toolStripItem)
            where T : ToolStripItem, ISpringToolStripControl
        {
            if (toolStripItem == null) throw new System.ArgumentNullException("toolStripItem");

            PropertyInfo pi = typeof(T).GetProperty("DesignMode", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return pi == null || (bool)pi.GetValue(toolStripItem, new object[0]);
        }

        public static Size GetPreferredSize<T>(T toolStripItem, Size basePreferredSize) where T : ToolStripItem, ISpringToolStripControl
        {
            if (toolStripItem == null) throw new System.ArgumentNullException("toolStripItem");

            if (GetDesignMode<T>(toolStripItem) ||
                !toolStripItem.Spring ||
                toolStripItem.IsOnOverflow ||
                toolStripItem.Owner.Orientation == Orientation.Vertical) return basePreferredSize;

            // Spring width is only computed for a horizontal strip outside design mode, for an
            // item with Spring on that sits on the strip itself rather than in the overflow menu.
            Rectangle clientRectangle = toolStripItem.Owner.DisplayRectangle;

            int width = clientRectangle.Width;

            if (toolStripItem.Owner.OverflowButton.Visible)
            {
                width -= toolStripItem.Owner.OverflowButton.Width + toolStripItem.Owner.OverflowButton.Margin.Horizontal;
            }

            // Every non-overflow item, this one included, gives up its horizontal margin, and
            // non-spring items also give up their width. Example: 500 wide with the overflow
            // button hidden, two spring items with margin 2 each and one fixed item 100 wide with
            // margin 1 leave 500 - 2 - 2 - 101 = 395.
            int springCount = 0;
            foreach (ToolStripItem item in toolStripItem.Owner.Items)
            {
                if (item.IsOnOverflow == false)
                {
                    ISpringToolStripControl springItem = item as ISpringToolStripControl;
                    if (springItem != null && springItem.Spring)
                    {
                        springCount++;
                        width -= item.Margin.Horizontal;
                    }
                    else
                    {
                        width -= item.Width + item.Margin.Horizontal;
                    }
                }
            }

            // With a single spring item it takes the whole remainder. Integer division drops the
            // rest, so 395 over two spring items gives 197 each.
            if (springCount > 1) width /= springCount;

            basePreferredSize.Width = width;
            return basePreferredSize;
        }
    }
}
