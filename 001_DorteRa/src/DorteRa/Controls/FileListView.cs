/*
 * Shows the files and subfolders of one folder in a ListView and keeps the list in step with the
 * disk through a FileSystemWatcher. Setting WatchDirectory replaces the watcher and calls
 * UpdateList, which rebuilds _allItems. ApplyFilter then copies the items that pass FilterText
 * into Items and sorts them with the nested comparer. Watcher events add, remove or refresh single
 * items in both collections. Label edits and drops onto folders move files on disk and leave the
 * list update to those watcher events. FileInitialize and FileChanged let the owner fill columns
 * other than FileName, Date and Size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DorteRa.Controls
{
    /// <summary>
    /// 監視しているフォルダのファイルを一覧表示するリストビュー
    /// </summary>
    /// <remarks>
    /// 列は Name で中身が決まります。"FileName" はファイル名、"Date" は更新日時、"Size" はサイズで、
    /// それ以外の列は空のまま作られ、<see cref="FileInitialize"/>、<see cref="FileChanged"/> の受け手が埋めます。
    /// </remarks>
    public class FileListView : ListView
    {
        #region クラス/デリゲート

        /// <summary>
        /// ファイル一つを表す項目
        /// </summary>
        public class FileListViewItem : ListViewItem
        {
            private string _path;
            private bool _isDirectory;
            /// <summary>
            /// Raw byte size and last write time, filled by SetItemText, so the comparer can sort
            /// the Size and Date columns by value rather than by their formatted text.
            /// </summary>
            internal long Length;
            internal DateTime LastWriteTime;

            public FileListViewItem(string path, bool isDirectory)
            {
                this._path = path;
                this._isDirectory = isDirectory;
            }

            /// <summary>
            /// ファイルのフルパスを取得します。
            /// </summary>
            public string Path
            {
                get { return this._path; }
            }

            /// <summary>
            /// フォルダかどうかを取得します。
            /// </summary>
            public bool IsDirectory
            {
                get { return this._isDirectory; }
            }
        }

        /// <summary>
        /// ファイルの項目が作られた、または変更された時のイベントデータ
        /// </summary>
        public class FileChangedEventArgs : EventArgs
        {
            private FileListViewItem _item;

            public FileChangedEventArgs(FileListViewItem item)
            {
                this._item = item;
            }

            /// <summary>
            /// 対象の項目を取得します。
            /// </summary>
            public FileListViewItem Item
            {
                get { return this._item; }
            }
        }

        public delegate void FileChangedEventHandler(object sender, FileChangedEventArgs e);

        /// <summary>
        /// 列の値で並べ替えます。フォルダは常にファイルの前に来ます。
        /// </summary>
        private class FileListViewItemComparer : IComparer
        {
            private FileListView _owner;

            public FileListViewItemComparer(FileListView owner)
            {
                this._owner = owner;
            }

            /// <summary>
            /// Rules are checked in order: folders before files, then the ".." item before anything
            /// else, then the sort column. The first two return before the SortOrder negation at
            /// the end, so they hold in both directions and only the column result flips. For
            /// example, a folder compared with a file returns -1 even when sorting descending.
            /// </summary>
            public int Compare(object x, object y)
            {
                FileListViewItem a = (FileListViewItem)x;
                FileListViewItem b = (FileListViewItem)y;
                int result;

                if (a.IsDirectory != b.IsDirectory)
                {
                    return a.IsDirectory ? -1 : 1;
                }
                // 上のフォルダに戻る項目は常に先頭
                if (a.Text == ".." || b.Text == "..")
                {
                    // The ".." item is itself a folder, so in practice this only decides against
                    // other folders; two ".." items compare equal.
                    return a.Text == ".." ? (b.Text == ".." ? 0 : -1) : 1;
                }

                int index = this._owner.SortColumnIndex;
                // An out-of-range index yields no column name. A non-negative index then falls to
                // the text branch, where missing subitems read as "", and -1 falls to 0.
                string name = (index >= 0 && index < this._owner.Columns.Count) ? this._owner.Columns[index].Name : null;
                if (name == "Size")
                {
                    result = a.Length.CompareTo(b.Length);
                }
                else if (name == "Date")
                {
                    result = a.LastWriteTime.CompareTo(b.LastWriteTime);
                }
                else if (index >= 0)
                {
                    // Any other column compares its displayed text, ignoring case under the
                    // current culture.
                    result = string.Compare(GetSubItemText(a, index), GetSubItemText(b, index), StringComparison.CurrentCultureIgnoreCase);
                }
                else
                {
                    // With no sort column, every pair of same-kind items compares equal, so only
                    // the folder and ".." rules take effect.
                    result = 0;
                }

                return this._owner.SortOrder == SortOrder.Descending ? -result : result;
            }

            private static string GetSubItemText(ListViewItem item, int index)
            {
                // Items created before a column was added can have fewer subitems; those read as
                // empty text instead of throwing.
                return index < item.SubItems.Count ? item.SubItems[index].Text : "";
            }
        }

        #endregion

        #region フィールド

        /// <summary>
        /// Window message sent for a right-click context menu; WndProc uses it to catch
        /// right-clicks on the column header.
        /// </summary>
        private const int WM_CONTEXTMENU = 0x007B;

        private string _watchDirectory;
        private FileSystemWatcher _watcher;
        /// <summary>
        /// Every item read from the folder, including ones hidden by FilterText. Items holds only
        /// the visible subset, so lookups and refiltering go through this list.
        /// </summary>
        private List<FileListViewItem> _allItems = new List<FileListViewItem>();
        /// <summary>
        /// -1 means no sort column; OnColumnClick and the SortColumnIndex setter change it.
        /// </summary>
        private int _sortColumnIndex = -1;
        private SortOrder _sortOrder = SortOrder.Ascending;
        private string _filterText = "";
        private Color _filterColor = Color.Red;
        private Color _filterSubColor = Color.Green;
        private string _fileFilter = "";
        /// <summary>
        /// Built by the FileFilter setter; null means every file passes.
        /// </summary>
        private Regex _fileFilterRegex;
        private bool _allowMoveDirectory = true;
        private bool _allowShowDirectory = true;
        private bool _allowIncidentalFileMove;
        private ContextMenuStrip _columnContextMenuStrip;

        #endregion

        #region イベント

        /// <summary>
        /// 項目がダブルクリック、または Enter で開かれる時に発生します。キャンセルしなければフォルダに移動します。
        /// </summary>
        public event CancelEventHandler OpenFile;

        /// <summary>
        /// ファイルの項目が作られた時に発生します。
        /// </summary>
        public event FileChangedEventHandler FileInitialize;

        /// <summary>
        /// ファイルが変更された時に発生します。
        /// </summary>
        public event FileChangedEventHandler FileChanged;

        /// <summary>
        /// <see cref="FilterText"/>が変更された時に発生します。
        /// </summary>
        public event EventHandler FilterTextChanged;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// The comparer reads SortColumnIndex and SortOrder from this control on every comparison,
        /// so changing them needs only a new Sort call.
        /// </summary>
        public FileListView()
        {
            this.ListViewItemSorter = new FileListViewItemComparer(this);
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 監視するフォルダを取得または設定します。
        /// </summary>
        /// <exception cref="FileListViewException">フォルダが存在しません。</exception>
        [DefaultValue(null)]
        public string WatchDirectory
        {
            get { return this._watchDirectory; }
            set
            {
                // Null or empty is allowed and clears the watch; any other value must name an
                // existing folder.
                if (!string.IsNullOrEmpty(value) && !Directory.Exists(value))
                {
                    throw new FileListViewException(string.Format("フォルダ｢{0}｣が見つかりません。", value));
                }

                this._watchDirectory = value;

                // In the designer no watcher is started and the folder is not read.
                if (this.DesignMode)
                {
                    return;
                }

                // The previous watcher is disposed before a new one is made, so events from the
                // old folder stop arriving.
                if (this._watcher != null)
                {
                    this._watcher.Dispose();
                    this._watcher = null;
                }

                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        // 監視は OS の区切り文字のフルパスで行う (Mono の監視は "\" 区切りのパスを読み替えない)
                        this._watcher = new FileSystemWatcher(Path.GetFullPath(value));
                        // Setting this control as SynchronizingObject makes the watcher raise its
                        // events on the control's thread, so the handlers can change Items
                        // directly.
                        this._watcher.SynchronizingObject = this;
                        // Only name, size and write-time changes raise events; attribute and
                        // security changes are not watched.
                        this._watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Size | NotifyFilters.LastWrite;
                        this._watcher.Created += new FileSystemEventHandler(this.Watcher_Created);
                        this._watcher.Deleted += new FileSystemEventHandler(this.Watcher_Deleted);
                        this._watcher.Changed += new FileSystemEventHandler(this.Watcher_Changed);
                        this._watcher.Renamed += new RenamedEventHandler(this.Watcher_Renamed);
                        this._watcher.EnableRaisingEvents = true;
                    }
                    catch (Exception ex)
                    {
                        throw new FileListViewException("フォルダの監視を開始出来ませんでした。", ex);
                    }
                }

                // This also runs for an empty value, which leaves the list empty.
                this.UpdateList();
            }
        }

        /// <summary>
        /// 選択されている項目のうち、フォルダでないものを取得します。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FileListViewItem[] SelectedFileItems
        {
            get
            {
                List<FileListViewItem> list = new List<FileListViewItem>();
                // The ".." item is a folder too, so it is excluded along with the subfolders.
                foreach (FileListViewItem item in this.SelectedItems)
                {
                    if (!item.IsDirectory)
                    {
                        list.Add(item);
                    }
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// 並べ替えに使う列のインデックスを取得または設定します。-1 なら並べ替えません。
        /// </summary>
        [DefaultValue(-1)]
        public int SortColumnIndex
        {
            get { return this._sortColumnIndex; }
            set
            {
                this._sortColumnIndex = value;
                // Re-sorts at once; the comparer reads this value on each comparison.
                this.Sort();
            }
        }

        /// <summary>
        /// 並べ替えの方向を取得または設定します。
        /// </summary>
        [DefaultValue(SortOrder.Ascending)]
        public SortOrder SortOrder
        {
            get { return this._sortOrder; }
            set
            {
                this._sortOrder = value;
                // Re-sorts at once with the new direction.
                this.Sort();
            }
        }

        /// <summary>
        /// 表示を絞り込む文字列を取得または設定します。空なら全て表示します。
        /// </summary>
        [DefaultValue("")]
        public string FilterText
        {
            get { return this._filterText; }
            set
            {
                // Null is stored as empty. The filter and FilterTextChanged run only when the text
                // actually changes.
                if (value == null) value = "";
                if (this._filterText != value)
                {
                    this._filterText = value;
                    this.ApplyFilter();
                    if (this.FilterTextChanged != null) this.FilterTextChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// ファイル名が絞り込みに一致した項目の文字色を取得または設定します。
        /// </summary>
        public Color FilterColor
        {
            get { return this._filterColor; }
            set
            {
                this._filterColor = value;
                // Colors are assigned while items are filtered, so a color change needs a full
                // ApplyFilter.
                this.ApplyFilter();
            }
        }

        /// <summary>
        /// ファイル名以外の列(日付とサイズを除く)だけが絞り込みに一致した項目の文字色を取得または設定します。
        /// </summary>
        public Color FilterSubColor
        {
            get { return this._filterSubColor; }
            set
            {
                this._filterSubColor = value;
                this.ApplyFilter();
            }
        }

        /// <summary>
        /// 表示するファイルのパターンを取得または設定します。"*.mp3;*.wav;" のように ; で区切ります。空なら全てのファイルを表示します。
        /// </summary>
        [DefaultValue("")]
        public string FileFilter
        {
            get { return this._fileFilter; }
            set
            {
                if (value == null) value = "";
                this._fileFilter = value;

                // ワイルドカードを正規表現に変換する。"*.mp3;*.wav;" => ^(.*\.mp3|.*\.wav)$
                List<string> patterns = new List<string>();
                foreach (string pattern in value.Split(';'))
                {
                    // Blank parts, such as the one after a trailing ';', are skipped.
                    if (pattern.Trim().Length > 0)
                    {
                        // Escaping first makes dots and other regex characters literal, and then
                        // the escaped * and ? become .* and . respectively. For example, "*.mp3"
                        // escapes to \*\.mp3 and ends as .*\.mp3.
                        patterns.Add(Regex.Escape(pattern.Trim()).Replace(@"\*", ".*").Replace(@"\?", "."));
                    }
                }
                // The pattern is anchored at both ends, so the whole name must match. A value
                // holding only separators or spaces yields null, which shows every file. Folders
                // are never tested against this pattern.
                this._fileFilterRegex = patterns.Count == 0 ? null : new Regex("^(" + string.Join("|", patterns.ToArray()) + ")$", RegexOptions.IgnoreCase);

                // The folder is reread so that files admitted by the new pattern appear.
                this.UpdateList();
            }
        }

        /// <summary>
        /// フォルダを開いて移動出来るかどうかを取得または設定します。
        /// </summary>
        [DefaultValue(true)]
        public bool AllowMoveDirectory
        {
            get { return this._allowMoveDirectory; }
            set
            {
                this._allowMoveDirectory = value;
                this.UpdateList();
            }
        }

        /// <summary>
        /// フォルダを表示するかどうかを取得または設定します。
        /// </summary>
        [DefaultValue(true)]
        public bool AllowShowDirectory
        {
            get { return this._allowShowDirectory; }
            set
            {
                this._allowShowDirectory = value;
                this.UpdateList();
            }
        }

        /// <summary>
        /// ファイルの名前の変更や移動の時、拡張子だけが違う付随するファイルも一緒に移動するかどうかを取得または設定します。
        /// </summary>
        [DefaultValue(false)]
        public bool AllowIncidentalFileMove
        {
            get { return this._allowIncidentalFileMove; }
            // Only MoveFile reads this; changing it does not touch the list.
            set { this._allowIncidentalFileMove = value; }
        }

        /// <summary>
        /// 列ヘッダを右クリックした時に表示するメニューを取得または設定します。
        /// </summary>
        [DefaultValue(null)]
        public ContextMenuStrip ColumnContextMenuStrip
        {
            get { return this._columnContextMenuStrip; }
            set { this._columnContextMenuStrip = value; }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// クライアント座標の位置にある列を返します。列が無い場合は null を返します。
        /// </summary>
        public ColumnHeader GetColumnAt(Point point)
        {
            // Columns are placed by DisplayIndex so the scan below walks them in on-screen order,
            // which differs from Columns order after the user reorders headers.
            ColumnHeader[] columns = new ColumnHeader[this.Columns.Count];
            foreach (ColumnHeader column in this.Columns)
            {
                columns[column.DisplayIndex] = column;
            }

            // 横にスクロールしている分、列は左にずれている (項目の左端が同じだけずれる)
            int left = this.Items.Count > 0 ? this.Items[0].Bounds.Left : 0;
            foreach (ColumnHeader column in columns)
            {
                // Example: widths 100 and 50, scrolled right by 30, put the first item's left edge
                // at -30, so the columns cover -30 to 70 and 70 to 120, and X = 80 returns the
                // second column. Points past the last column return null. With no items, no scroll
                // offset can be read and 0 is used.
                if (point.X >= left && point.X < left + column.Width)
                {
                    return column;
                }
                left += column.Width;
            }
            return null;
        }

        /// <summary>
        /// フォルダを読み直して一覧を作り直します。
        /// </summary>
        public void UpdateList()
        {
            // Everything is rebuilt, so text written into custom columns by FileInitialize
            // handlers is lost and those handlers run again below.
            this._allItems.Clear();

            // A folder that has vanished since it was set leaves the list empty instead of
            // throwing.
            if (!this.DesignMode && !string.IsNullOrEmpty(this.WatchDirectory) && Directory.Exists(this.WatchDirectory))
            {
                DirectoryInfo dir = new DirectoryInfo(this.WatchDirectory);

                if (this.AllowShowDirectory)
                {
                    // 上のフォルダに戻る項目
                    if (this.AllowMoveDirectory && dir.Parent != null)
                    {
                        // The item stores the parent's full path, so activating it moves up. Its
                        // Text is then replaced by "..", which the comparer, the filter and
                        // FindItem all test for.
                        FileListViewItem up = this.CreateItem(dir.Parent.FullName, true);
                        up.Text = "..";
                        this._allItems.Add(up);
                    }
                    foreach (DirectoryInfo sub in dir.GetDirectories())
                    {
                        this._allItems.Add(this.CreateItem(sub.FullName, true));
                    }
                }
                // Files are checked against FileFilter here; the folders above are not.
                foreach (FileInfo file in dir.GetFiles())
                {
                    if (this.IsMatchFileFilter(file.Name))
                    {
                        this._allItems.Add(this.CreateItem(file.FullName, false));
                    }
                }
            }

            // Visible items are chosen before FileInitialize runs, so FilterText sees text that
            // handlers put into custom columns only on a later ApplyFilter.
            this.ApplyFilter();

            // A copy is iterated so that a handler changing _allItems does not break the loop;
            // ".." gets no event.
            foreach (FileListViewItem item in this._allItems.ToArray())
            {
                if (item.Text != "..")
                {
                    this.OnFileInitialize(new FileChangedEventArgs(item));
                }
            }
        }

        /// <summary>
        /// フォルダを選択するダイアログを表示し、OK なら<see cref="WatchDirectory"/>に設定します。
        /// </summary>
        /// <exception cref="FileListViewException">フォルダが存在しません。</exception>
        public DialogResult ShowSelectDirectoryDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "フォルダを選択してください。";
                if (!string.IsNullOrEmpty(this.WatchDirectory))
                {
                    dialog.SelectedPath = this.WatchDirectory;
                }
                // Using the owner form from FindForm makes the dialog modal to the form that holds
                // this list.
                DialogResult result = dialog.ShowDialog(this.FindForm());
                if (result == DialogResult.OK)
                {
                    // Setting WatchDirectory can throw FileListViewException, which reaches the
                    // caller of this method.
                    this.WatchDirectory = dialog.SelectedPath;
                }
                return result;
            }
        }

        protected virtual void OnOpenFile(CancelEventArgs e)
        {
            if (this.OpenFile != null) this.OpenFile(this, e);
        }

        protected virtual void OnFileInitialize(FileChangedEventArgs e)
        {
            if (this.FileInitialize != null) this.FileInitialize(this, e);
        }

        protected virtual void OnFileChanged(FileChangedEventArgs e)
        {
            if (this.FileChanged != null) this.FileChanged(this, e);
        }

        private bool IsMatchFileFilter(string name)
        {
            return this._fileFilterRegex == null || this._fileFilterRegex.IsMatch(name);
        }

        /// <summary>
        /// 列の数だけサブ項目を持つ項目を作ります。
        /// </summary>
        private FileListViewItem CreateItem(string path, bool isDirectory)
        {
            FileListViewItem item = new FileListViewItem(path, isDirectory);
            // A new item starts with one subitem, its Text. Padding it to the column count lets
            // SetItemText and the event handlers index subitems by column.Index.
            while (item.SubItems.Count < this.Columns.Count)
            {
                item.SubItems.Add("");
            }
            this.SetItemText(item);
            return item;
        }

        /// <summary>
        /// ファイル名、更新日時、サイズの列を埋めます。
        /// </summary>
        private void SetItemText(FileListViewItem item)
        {
            string name = Path.GetFileName(item.Path);
            // An IOException, such as a file removed before it could be read, leaves Length and
            // LastWriteTime unchanged. For a new item those are 0 and DateTime.MinValue.
            try
            {
                if (item.IsDirectory)
                {
                    item.LastWriteTime = Directory.GetLastWriteTime(item.Path);
                    item.Length = 0;
                }
                else
                {
                    FileInfo fi = new FileInfo(item.Path);
                    item.LastWriteTime = fi.LastWriteTime;
                    item.Length = fi.Length;
                }
            }
            catch (IOException)
            {
            }

            foreach (ColumnHeader column in this.Columns)
            {
                // Skips columns that have no matching subitem, as happens after a column is added
                // to existing items.
                if (column.Index >= item.SubItems.Count) continue;
                switch (column.Name)
                {
                    case "FileName":
                        item.SubItems[column.Index].Text = name;
                        break;
                    case "Date":
                        // The / in this format is replaced by the current culture's date
                        // separator.
                        item.SubItems[column.Index].Text = item.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss");
                        break;
                    case "Size":
                        // Sizes are rounded up to whole kilobytes: 0 bytes shows 0 KB, 1 or 1024
                        // bytes show 1 KB, and 1025 bytes show 2 KB. The #,0 format adds group
                        // separators, as in 1,234 KB. Folders show nothing.
                        item.SubItems[column.Index].Text = item.IsDirectory ? "" : string.Format("{0:#,0} KB", (item.Length + 1023) / 1024);
                        break;
                }
            }
            // 先頭の列がファイル名でなくても項目の文字列はファイル名にする
            if (this.Columns.Count == 0 || this.Columns[0].Name != "FileName")
            {
                item.Text = name;
            }
        }

        /// <summary>
        /// <see cref="FilterText"/>に一致する項目だけを表示し、一致した列により色を付けます。
        /// </summary>
        private void ApplyFilter()
        {
            // BeginUpdate and EndUpdate hold off repainting while Items is cleared and refilled;
            // the finally block makes drawing resume even if a step throws.
            this.BeginUpdate();
            try
            {
                this.Items.Clear();
                foreach (FileListViewItem item in this._allItems)
                {
                    if (this.SetFilterColor(item))
                    {
                        this.Items.Add(item);
                    }
                }
                // Items arrive in the order they were read from disk, so they are sorted once the
                // list is rebuilt.
                this.Sort();
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// 項目の色を設定し、表示するかどうかを返します。
        /// </summary>
        private bool SetFilterColor(FileListViewItem item)
        {
            // With no filter text, or for the ".." item, the item is always shown and its color is
            // reset to the list's ForeColor.
            if (this.FilterText.Length == 0 || item.Text == "..")
            {
                item.ForeColor = this.ForeColor;
                return true;
            }
            // A match in the file name wins and uses FilterColor. For example, the filter "MP"
            // matches "song.mp3" because case is ignored.
            if (Contains(Path.GetFileName(item.Path), this.FilterText))
            {
                item.ForeColor = this.FilterColor;
                return true;
            }
            // 日付とサイズの列は絞り込みに使わない
            foreach (ColumnHeader column in this.Columns)
            {
                // Any other column except Date and Size that contains the text shows the item in
                // FilterSubColor. The FileName column repeats the name, so it cannot match here
                // once the name test has failed.
                if (column.Name != "Date" && column.Name != "Size" && column.Index < item.SubItems.Count
                    && Contains(item.SubItems[column.Index].Text, this.FilterText))
                {
                    item.ForeColor = this.FilterSubColor;
                    return true;
                }
            }
            // When no column matches, ApplyFilter and AddItem leave the item out of Items, but it
            // stays in _allItems.
            return false;
        }

        private static bool Contains(string text, string value)
        {
            // Null text never matches, and case is ignored under the current culture.
            return text != null && text.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private FileListViewItem FindItem(string path)
        {
            foreach (FileListViewItem item in this._allItems)
            {
                // Paths are compared ignoring case. The ".." item is never returned, so watcher
                // events cannot remove or refresh it even though it holds a real folder path.
                if (string.Compare(item.Path, path, StringComparison.OrdinalIgnoreCase) == 0 && item.Text != "..")
                {
                    return item;
                }
            }
            return null;
        }

        private void AddItem(string path)
        {
            // Whether the path is a file or a folder is read from disk when the event arrives. A
            // path that no longer exists as either is dropped.
            bool isDirectory = Directory.Exists(path);
            if (isDirectory ? !this.AllowShowDirectory : (!File.Exists(path) || !this.IsMatchFileFilter(Path.GetFileName(path))))
            {
                return;
            }
            // Repeated events for the same path add only one item.
            if (this.FindItem(path) != null)
            {
                return;
            }
            FileListViewItem item = this.CreateItem(path, isDirectory);
            this._allItems.Add(item);
            // The new item is filtered the same way as in ApplyFilter and appended to Items
            // without rebuilding the whole list.
            if (this.SetFilterColor(item))
            {
                this.Items.Add(item);
            }
            // FileInitialize runs even when the filter hides the item.
            this.OnFileInitialize(new FileChangedEventArgs(item));
        }

        private void RemoveItem(string path)
        {
            FileListViewItem item = this.FindItem(path);
            if (item != null)
            {
                this._allItems.Remove(item);
                // Items hidden by the filter are not in Items, so they are removed only from
                // _allItems.
                if (item.ListView != null)
                {
                    this.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// ファイルを移動します。<see cref="AllowIncidentalFileMove"/>なら、拡張子だけが違うファイルも同じ名前で移動します。
        /// </summary>
        /// <param name="path">移動するファイル</param>
        /// <param name="newPath">移動先のファイル</param>
        private void MoveFile(string path, string newPath)
        {
            try
            {
                // Folders are moved as a whole and never take incidental files with them.
                if (Directory.Exists(path))
                {
                    Directory.Move(path, newPath);
                    return;
                }

                File.Move(path, newPath);

                if (this.AllowIncidentalFileMove)
                {
                    // "a.mp3" => "b.mp3" なら "a.txt" => "b.txt"
                    string dir = Path.GetDirectoryName(path);
                    string baseName = Path.GetFileNameWithoutExtension(path);
                    string newDir = Path.GetDirectoryName(newPath);
                    string newBaseName = Path.GetFileNameWithoutExtension(newPath);
                    // Searching for "a.*" can also return names such as "a.b.txt"; the base-name
                    // check keeps only files whose name without extension is exactly "a".
                    foreach (string file in Directory.GetFiles(dir, baseName + ".*"))
                    {
                        if (Path.GetFileNameWithoutExtension(file) == baseName)
                        {
                            // Each partner file keeps its own extension and goes to the target
                            // folder under the new base name.
                            File.Move(file, Path.Combine(newDir, newBaseName + Path.GetExtension(file)));
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                // Both failure kinds are wrapped with the moved item's name. The list is not
                // touched here, because changes reach it only through the watcher.
                throw new FileListViewException(string.Format("｢{0}｣を移動出来ませんでした。", Path.GetFileName(path)), ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new FileListViewException(string.Format("｢{0}｣を移動出来ませんでした。", Path.GetFileName(path)), ex);
            }
        }

        #endregion

        #region イベントハンドラ

        private void Watcher_Created(object sender, FileSystemEventArgs e)
        {
            this.AddItem(e.FullPath);
        }

        private void Watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            this.RemoveItem(e.FullPath);
        }

        private void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            FileListViewItem item = this.FindItem(e.FullPath);
            if (item != null)
            {
                // Only the built-in columns are refreshed, and FileChanged lets handlers update
                // their own columns. The filter is not reapplied.
                this.SetItemText(item);
                this.OnFileChanged(new FileChangedEventArgs(item));
            }
        }

        private void Watcher_Renamed(object sender, RenamedEventArgs e)
        {
            // A rename is handled as a removal plus an addition. The item is therefore recreated,
            // FileInitialize fires for it again, and a new name that fails FileFilter disappears
            // from the list.
            this.RemoveItem(e.OldFullPath);
            this.AddItem(e.FullPath);
        }

        protected override void OnItemActivate(EventArgs e)
        {
            base.OnItemActivate(e);

            CancelEventArgs ce = new CancelEventArgs();
            // OpenFile runs first. If it is cancelled, or moving between folders is turned off,
            // nothing else happens.
            this.OnOpenFile(ce);
            if (ce.Cancel || !this.AllowMoveDirectory)
            {
                return;
            }
            // Only the first selected folder in SelectedItems order is opened, and ".." opens the
            // parent. Assigning WatchDirectory rebuilds the list and can throw if the folder is
            // gone.
            foreach (FileListViewItem item in this.SelectedItems)
            {
                if (item.IsDirectory)
                {
                    this.WatchDirectory = item.Path;
                    break;
                }
            }
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);

            // 同じ列なら向きを反転、違う列なら昇順
            if (this._sortColumnIndex == e.Column)
            {
                // The fields are set directly so that Sort runs once instead of once per property
                // setter.
                this._sortOrder = this._sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                this._sortColumnIndex = e.Column;
                this._sortOrder = SortOrder.Ascending;
            }
            this.Sort();
        }

        protected override void OnAfterLabelEdit(LabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);

            FileListViewItem item = (FileListViewItem)this.Items[e.Item];
            // e.Label is null when editing ends without a change. An empty name, an unchanged name
            // or the ".." item also moves nothing.
            if (e.CancelEdit || string.IsNullOrEmpty(e.Label) || item.Text == ".." || e.Label == Path.GetFileName(item.Path))
            {
                e.CancelEdit = true;
                return;
            }
            // 一覧はファイルの監視で更新されるので、項目の文字列はここでは変えない
            e.CancelEdit = true;
            // The new name is placed in the same folder. MoveFile throws FileListViewException on
            // failure.
            this.MoveFile(item.Path, Path.Combine(Path.GetDirectoryName(item.Path), e.Label));
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);

            List<string> paths = new List<string>();
            foreach (FileListViewItem item in this.SelectedItems)
            {
                // The ".." item is never offered as a dragged path.
                if (item.Text != "..")
                {
                    paths.Add(item.Path);
                }
            }
            if (paths.Count > 0)
            {
                // Paths are offered in FileDrop format, which this control's drop handling and
                // other drop targets read. The call returns only after the drag finishes.
                this.DoDragDrop(new DataObject(DataFormats.FileDrop, paths.ToArray()), DragDropEffects.Move | DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// フォルダの項目の上にファイルがドラッグされている場合はその項目を返します。
        /// </summary>
        private FileListViewItem GetDropDirectory(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return null;
            }
            // Drag coordinates are in screen space, so they are converted to client space before
            // hit-testing.
            Point p = this.PointToClient(new Point(e.X, e.Y));
            FileListViewItem item = this.GetItemAt(p.X, p.Y) as FileListViewItem;
            // Files, empty space and selected items are rejected, so a dragged folder cannot be
            // dropped on itself. The ".." item is a folder, so dropping on it moves the files into
            // the parent.
            if (item == null || !item.IsDirectory || item.Selected)
            {
                return null;
            }
            return item;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // Move is the only effect accepted, and only over a valid folder item.
            e.Effect = this.GetDropDirectory(e) != null ? DragDropEffects.Move : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            FileListViewItem dir = this.GetDropDirectory(e);
            if (dir != null)
            {
                // Each file keeps its name inside the target folder. The first failed move throws,
                // and the remaining paths are not moved.
                foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    this.MoveFile(path, Path.Combine(dir.Path, Path.GetFileName(path)));
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            // 列ヘッダ上の右クリックは、ヘッダのウィンドウから WM_CONTEXTMENU が来る。
            // Windows のヘッダはネイティブのウィンドウ、Mono のヘッダは HeaderControl(項目の領域も子コントロール)
            if (m.Msg == WM_CONTEXTMENU && m.WParam != this.Handle && this.ColumnContextMenuStrip != null
                && (Control.FromHandle(m.WParam) == null || Control.FromHandle(m.WParam).GetType().Name == "HeaderControl"))
            {
                // WParam holds the handle of the window that was clicked. A handle other than the
                // list's own, belonging either to no managed control or to a control named
                // HeaderControl, is taken as the column header. The message is not passed on, so
                // the control's own context menu does not open as well.
                this.ColumnContextMenuStrip.Show(Cursor.Position);
                return;
            }
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this._watcher != null)
            {
                // The watcher is released with the control so that it stops raising events.
                this._watcher.Dispose();
                this._watcher = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
