/*
 * Extends DataGridView with drag support: pressing the left button on an already selected cell
 * records the screen position, and moving more than 5 pixels from it raises ItemDrag once with
 * every selected cell. Releasing the button clears that position. During a drag, DragOver scrolls
 * the grid one row at a time when the cursor rests on the first displayed row or in the bottom 30
 * pixels for longer than AutoScrollTime milliseconds.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DragableDataGridView
{
    public class DragableDataGridView : DataGridView
    {
        [Browsable(false)]
        private System.Collections.Generic.IEnumerable<DataGridViewRow> SelectedCellRows
        {
            get
            {
                // Keys remove duplicate rows: when several cells of one row are selected, Add
                // throws for the repeated key, and the empty catch skips it, so each row is
                // yielded once.
                var Rows = new System.Collections.Generic.Dictionary<DataGridViewRow, object>();
                foreach(var c in this.SelectedCells)
                {
                    try
                    {

                        Rows.Add(this.Rows[((DataGridViewCell)c).RowIndex], null);
                    }
                    catch { }
                }
                foreach (var kvp in Rows)
                    yield return kvp.Key;
            }
        }

        /// <summary>
        /// 自動スクロールの待ち時間を取得または設定する。
        /// </summary>
        [Category("Drag"), DefaultValue(50)]
        public int AutoScrollTime
        {
            get { return _autoScrollTime; }
            set
            {
                // Zero is accepted; only negative wait times are rejected.
                if (value < 0) throw new ArgumentOutOfRangeException("AutoScrollTime");
                _autoScrollTime = value;
            }
        }

        /// <summary>
        /// OnItemDragが発生する直前のマウスクリック座標。空という事は未発生を意味する。
        /// </summary>
        private Point _dragPoint = Point.Empty;

        /// <summary>
        /// 前回に保存したマウス座標。
        /// </summary>
        private Point _previewPoint = Point.Empty;

        /// <summary>
        /// 自動スクロールのための時間比較。
        /// </summary>
        private int _keepTime = 0;

        /// <summary>ItemDragイベントハンドラ</summary>
        [Category("Drag")]
        public event ItemDragEventHandler ItemDrag;

        /// <summary>
        /// 自動スクロールの待ち時間（ミリ秒）。
        /// </summary>
        private int _autoScrollTime = 50;

        public DragableDataGridView()
        {
            // Subscribes DragOver, so auto-scrolling works without any setup by the caller.
            InitializeComponent();
        }
        /// <summary>
        /// デザイナのロード時に必要なコードを組み込む。
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.RowTemplate.Height = 21;
            this.DragOver += new DragEventHandler(this.DragableDataGridView_DragOver);

            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>LeftButton押下時の処理</summary>
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // Header cells (index -1) and cells in edit mode fall through to normal handling; only
            // a left press on a cell that is already selected arms a drag.
            if (((e.Button & System.Windows.Forms.MouseButtons.Left) > 0)
                && e.RowIndex >= 0
                && e.ColumnIndex >= 0
                && this[e.ColumnIndex, e.RowIndex].Selected
                && this.EditingControl == null)
            { //クリックしたコントロールが選択中の場合は。ItemDrag発動に備える
                // Returning without calling base stops the grid from reselecting on this click, so
                // a multi-cell selection survives until the drag starts.
                _dragPoint = Cursor.Position;
                return;
            }
            base.OnCellMouseDown(e);
        }

        /// <summary>マウス移動時の処理</summary>
        protected override void OnCellMouseMove(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseMove(e);

            // Point.Empty marks that no drag is armed.
            if (this.SelectedCells.Count == 0 ||
                _dragPoint == Point.Empty ||
                (e.Button & System.Windows.Forms.MouseButtons.Left) == 0) return;

            Point beginPoint = new Point(_dragPoint.X, _dragPoint.Y); //ベクトル用にインスタンスを隔離する。
            Point endPoint = Cursor.Position;
            // Subtracting the cursor from the press point gives the movement vector; for example,
            // a press at (100,100) with the cursor at (103,104) gives (-3,-4), a distance of 5,
            // which does not start a drag, while (104,104) gives about 5.66, which does.
            beginPoint.Offset(-endPoint.X, -Cursor.Position.Y); //クリック箇所からカーソルまでの距離求める
            double deffPoint = Math.Sqrt(beginPoint.X * beginPoint.X + beginPoint.Y * beginPoint.Y); //クリック箇所からカーソルまでの距離
            if (deffPoint > 5)
            { //規定以上の距離を移動
                // Without subscribers nothing is raised, but the armed point is still cleared
                // below.
                if (ItemDrag != null)
                {
                    DataGridViewCell[] clickCells = new DataGridViewCell[SelectedCells.Count];
                    int idx = 0;
                    foreach (DataGridViewCell cel in this.SelectedCells)
                        clickCells[idx++] = cel;
                    ItemDrag(this, new ItemDragEventArgs(e.Button, clickCells));
                }
                // Clearing the point means one press raises at most one ItemDrag.
                _dragPoint = Point.Empty;
            }
        }

        /// <summary>LeftButtonを開放した時の処理</summary>
        protected override void OnCellMouseUp(DataGridViewCellMouseEventArgs e)
        {
            // Disarms a press that ended without enough movement.
            _dragPoint = Point.Empty;
            base.OnCellMouseUp(e);  
        }

        /// <summary>DragableDataGridView_DragOverされた時の処理</summary>
        private void DragableDataGridView_DragOver(object sender, DragEventArgs e)
        {
            if (_previewPoint == this.PointToClient(Cursor.Position))
            { //ドラッグ中にホバリングしたならスクロールの検査を試みる
                // Environment.TickCount is in milliseconds; FirstDisplayedScrollingRowIndex is -1
                // when no row is shown, which skips scrolling.
                if (Environment.TickCount - _keepTime > _autoScrollTime && this.FirstDisplayedScrollingRowIndex >= 0)
                { //規定の時間を超えて同じ位置にいる為、画面外だった場合のスクロールを試行する
                    _keepTime = Environment.TickCount;
                    long colNo = this.FirstDisplayedScrollingRowIndex;
                    Rectangle over = this.GetRowDisplayRectangle((int)colNo, false);
                    Rectangle down = new Rectangle(0, this.Height - 30, this.Width, 30);
                    // Row 0 cannot scroll further up.
                    if (over.Contains(_previewPoint) && colNo != 0)
                    { //バーを上に
                        this.FirstDisplayedScrollingRowIndex -= 1;
                    }
                    else if (down.Contains(_previewPoint) 
                        && this.FirstDisplayedScrollingRowIndex + 1 < this.Rows.Count)
                    { //バーを下に
                        this.FirstDisplayedScrollingRowIndex += 1;
                    }
                }
            }
            else
            { //前回と違うならカウントリセット
                // Any cursor movement restarts the wait, so scrolling needs the cursor to stay
                // still.
                _keepTime = Environment.TickCount;
            }
            // Stored in client coordinates for comparison on the next DragOver.
            _previewPoint = this.PointToClient(Cursor.Position);
        }
    }
}
