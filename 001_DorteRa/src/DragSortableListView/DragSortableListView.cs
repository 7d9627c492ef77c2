/*
 * A ListView whose own items the user can reorder by dragging. OnItemDrag packs the selected items
 * into a ListViewItem[] and starts a move drag. OnDragOver allows the move only when that array
 * came from this same list and the pointer is not over one of the dragged items. OnDragDrop
 * removes the dragged items and reinserts them before the item under the drop point, or at the
 * end. From drag enter until leave or drop, a 200 ms timer scrolls the list one row while the
 * pointer is within 30 pixels of the top or bottom edge.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DragSortableListView
{
    public class DragSortableListView : ListView
    {
        /// <summary>
        /// Auto-scroll timer. It is started in OnDragEnter and stopped in OnDragLeave and
        /// OnDragDrop, so it ticks only while a drag is over the control.
        /// </summary>
        Timer _timer = new Timer();
        public DragSortableListView()
        {
            this.AllowDrop = true;
            _timer.Interval = 200;
            _timer.Tick += new EventHandler(_timer_Tick);
        }
        /// <summary>
        /// Reads the live mouse position because ticks come outside drag events. Nothing scrolls
        /// when no item is under the pointer. Example: with the pointer at Y=10 over item 5, item 4
        /// is made visible.
        /// </summary>
        void _timer_Tick(object sender, EventArgs e)
        {
            System.Drawing.Point clientPoint = this.PointToClient(Control.MousePosition);
            ListViewItem item = GetItemAt(clientPoint.X, clientPoint.Y);
            if (item == null) return;

            if (clientPoint.Y < 30)
            {
                if (item.Index > 0) EnsureVisible(item.Index - 1);
            }
            else if(clientPoint.Y > this.Size.Height - 30)
            {
                if (item.Index < this.Items.Count - 1) EnsureVisible(item.Index + 1);
            }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            // Copies the selection into a list so that a plain array of the items, not the live
            // collection, becomes the drag data.
            List<ListViewItem> selectedItems = new List<ListViewItem>();
            foreach (ListViewItem item in this.SelectedItems)
            {
                selectedItems.Add(item);
            }
            if (selectedItems.Count > 0) DoDragDrop(selectedItems.ToArray(), DragDropEffects.Move);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            _timer.Stop();

            // Drag event coordinates are in screen space, so they are converted before
            // hit-testing.
            System.Drawing.Point clientPoint = this.PointToClient(new System.Drawing.Point(drgevent.X, drgevent.Y));
            ListViewItem item = GetItemAt(clientPoint.X, clientPoint.Y);
            ListViewItem[] selectedItems = drgevent.Data.GetData(typeof(ListViewItem[])) as ListViewItem[];

            foreach (ListViewItem it in selectedItems)
            {
                this.Items.Remove(it);
            }
            // The index is read after the removal, so it fits the shortened list. A drop below the
            // last item appends.
            int index = item == null ? this.Items.Count : item.Index;
            // Each insert at a fixed index pushes earlier inserts down, so reversing first keeps
            // the original order. Example: A,B dropped at index 2 insert B and then A, which
            // leaves A at 2 and B at 3.
            Array.Reverse(selectedItems);
            foreach (ListViewItem it in selectedItems)
            {
                this.Items.Insert(index, it);
            }
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            // Starts with no effect so that any early return rejects the drop.
            drgevent.Effect = DragDropEffects.None;

            System.Drawing.Point clientPoint = this.PointToClient(new System.Drawing.Point(drgevent.X, drgevent.Y));
            ListViewItem item = GetItemAt(clientPoint.X, clientPoint.Y);
            ListViewItem[] selectedItems = drgevent.Data.GetData(typeof(ListViewItem[])) as ListViewItem[];

            // Only arrays whose first item belongs to this list qualify, so items dragged from
            // another ListView cannot be dropped here.
            if (selectedItems != null && selectedItems[0].ListView == this)
            {
                foreach (ListViewItem it in selectedItems)
                {
                    // Hovering over one of the dragged items leaves the effect at None.
                    if (it == item)
                    {
                        return;
                    }
                }
                if ((drgevent.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                {
                    drgevent.Effect |= DragDropEffects.Move;
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            _timer.Start();
        }
        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            _timer.Stop();
        }
    }
}
