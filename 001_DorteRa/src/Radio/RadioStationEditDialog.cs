/*
 * Edits the list of stations a RadioView shows. On load it fills a list of Nikkan Sports station
 * IDs from an XML cache file. If that fails, it starts a background fetch that queries IDs 0000 to
 * 0999 one by one, fills the list through Invoke and then rewrites the cache. Selecting an ID
 * previews that station in radioView1. Adding or editing goes through RadioStationInputDialog and
 * produces RadioStationListViewItem rows, which keep a RadioStation and its five columns in step.
 * OK replaces the view's Stations with the rows in their current order, while _getIDKey marks the
 * newest fetch so that older ones stop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using System.Xml.Serialization;
using System.IO;

namespace Radio
{
    /// <summary>
    /// ラジオ局編集ダイアログフォームクラス
    /// </summary>
    public partial class RadioStationEditDialog : Form
    {
        /// <summary>
        /// 日刊スポーツ局ID
        /// </summary>
        public class NikkanID
        {
            /// <summary>
            /// 局名
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// ID
            /// </summary>
            public int ID { get; set; }

            /// <summary>
            /// 初期化
            /// </summary>
            public NikkanID() { }
            /// <summary>
            /// 初期化
            /// </summary>
            /// <param name="name"></param>
            /// <param name="id"></param>
            public NikkanID(string name, int id)
            {
                // The parameterless constructor above lets XmlSerializer rebuild a cached list,
                // and this one is used while fetching.
                Name = name;
                ID = id;
            }
        }

        /// <summary>
        /// 対象局名リスト用アイテムクラス
        /// </summary>
        public class RadioStationListViewItem : ListViewItem
        {
            #region このクラスによって定義されたプロパティ
            /// <summary>
            /// このITEMのラジオ局情報構造体とリンクするプロパティ
            /// </summary>
            public RadioStation RadioStationData
            {
                get { return _radioStationData; }
                set
                {
                    // The field must be assigned before the property writes below, because each of
                    // them reads and writes through RadioStationData. Each write also refreshes
                    // its column, so this assignment redraws the whole row from value.
                    if (value == null) throw new ArgumentNullException("RadioStationData ");
                    _radioStationData = value;
                    Name = value.Name;
                    Freq = value.Freq;
                    Mode = value.Mode;
                    MufiID = value.MufiID;
                    NikkanSportsID = value.NikkanSportsID;
                }
            }
            /// <summary>
            /// This field is null until the constructor's first assignment. Every getter below
            /// reads through it.
            /// </summary>
            RadioStation _radioStationData;

            /// <summary>
            /// ラジオ局名を操作するプロパティ
            /// </summary>
            public string Name
            {
                get { return RadioStationData.Name; }
                // Sub-item 0 is the row's own text, so the station name is shown in the first
                // column. Columns 1 to 4 follow the designer's order of frequency, mode, Mufi ID
                // and Nikkan Sports ID.
                set { RadioStationData.Name = value; this.SubItems[0].Text = value; }
            }
            /// <summary>
            /// ラジオの周波数を操作するプロパティ
            /// </summary>
            public decimal Freq
            {
                get { return RadioStationData.Freq; }
                set { RadioStationData.Freq = value; this.SubItems[1].Text = value.ToString(); }
            }

            /// <summary>
            /// ラジオの聴取モードを操作するプロパティ
            /// </summary>
            public RadioMode Mode
            {
                get { return RadioStationData.Mode; }
                set { RadioStationData.Mode = value; this.SubItems[2].Text = value.ToString(); }
            }

            /// <summary>
            /// Mufi IDを操作するプロパティ
            /// </summary>
            public string MufiID
            {
                get { return RadioStationData.MufiID; }
                set { RadioStationData.MufiID = value; this.SubItems[3].Text = value; }
            }

            /// <summary>
            /// 日刊スポーツ IDを操作するプロパティ
            /// </summary>
            public int NikkanSportsID
            {
                get { return RadioStationData.NikkanSportsID; }
                set { RadioStationData.NikkanSportsID = value; this.SubItems[4].Text = value.ToString(); }
            }

            #endregion

            #region このクラスによって定義されたメソッド
            /// <summary>
            /// オブジェクトを初期化します。
            /// </summary>
            public RadioStationListViewItem(RadioStation data)
            {
                // A new ListViewItem has a single sub-item. Padding it to five makes SubItems[1]
                // to SubItems[4] exist before the setters index them.
                while (this.SubItems.Count < 5)
                {
                    this.SubItems.Add(new ListViewItem.ListViewSubItem());
                }
                RadioStationData = data;
            }
            #endregion
        }

        /// <summary>
        /// キャッシュファイル
        /// </summary>
        public string CashFileName { get; set; }
        /// <summary>
        /// 情報取得キー
        /// </summary>
        object _getIDKey;
        /// <summary>
        /// ForegroundView
        /// </summary>
        RadioView View { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        public RadioStationEditDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="view">クライアントビュー</param>
        public RadioStationEditDialog(RadioView view)
        {
            if (view == null) throw new ArgumentNullException("view");

            InitializeComponent();
            View = view;
        }

        /// <summary>
        /// ロードされる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioStationEditDialog_Load(object sender, EventArgs e)
        {
            // The preview pane fetches programs for the station selected in the ID list with this
            // getter.
            this.radioView1.RadioProgramGeter = new NikkanSportsProgramGeter();

            try
            {
                List<NikkanID> ids = null;
                //ローカルキャッシュからの読み取りを試みる。
                XmlSerializer serializer = new XmlSerializer(typeof(List<NikkanID>));
                // A missing cache name, a missing file, a DOCTYPE that fails to deserialize or a
                // wrong count all end in the catch blocks. Each of those paths starts a fresh
                // download.
                if (string.IsNullOrEmpty(CashFileName))
                {
                    throw new InvalidOperationException("キャッシュファイルがありません。");
                }
                using (FileStream stream = new FileStream(CashFileName, FileMode.Open))
                {
                    if (stream.Length > int.MaxValue)
                    {
                        throw new InvalidOperationException("ファイルが大きすぎます｡");
                    }
                    byte[] bytes = new byte[stream.Length];
                    // The whole file is read into memory first, and deserialization then runs on
                    // that copy.
                    stream.Read(bytes, 0, (int)stream.Length);

                    using (MemoryStream mStream = new MemoryStream(bytes))
                    {
                        ids = serializer.Deserialize(mStream) as List<NikkanID>;
                        // A cache is accepted only when it holds exactly 1000 entries. Anything
                        // else is treated as incomplete and triggers a download.
                        if (ids == null || ids.Count != 1000)
                        {
                            throw new InvalidOperationException("不完全なキャッシュファイルです。");
                        }
                        foreach (var id in ids)
                        {
                            ListViewItem item = new ListViewItem();
                            // The ID is shown padded to four digits, so 7 appears as 0007. Both
                            // the preview and the add action parse this text back to a number.
                            item.Text = id.ID.ToString("0000");
                            item.SubItems.Add(id.Name);
                            listView_IDList.Items.Add(item);
                        }
                    }
                }
            }
            catch (InvalidOperationException)
            {
                ParameterizedThreadStart getThread = new ParameterizedThreadStart(GetNikkanIDThread);
                // BeginInvoke on the delegate runs GetNikkanIDThread on a pool thread. Storing a
                // new object in _getIDKey makes it the only fetch allowed to touch the controls.
                getThread.BeginInvoke(new object[] { CashFileName, _getIDKey = new object() }, null, null);
            }
            catch (IOException)
            {
                ParameterizedThreadStart getThread = new ParameterizedThreadStart(GetNikkanIDThread);
                getThread.BeginInvoke(new object[] { CashFileName, _getIDKey = new object() }, null, null);
            }
            if (View != null)
            {
                // Each row wraps the view's own RadioStation object rather than a copy made here.
                foreach (var data in View.Stations)
                {
                    listView_ViewLsit.Items.Add(new RadioStationListViewItem(data));
                }
            }
        }

        /// <summary>
        /// OKボタンが押された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_OK_Click(object sender, EventArgs e)
        {
            if (View != null)
            {
                // Clearing and re-adding keeps the list's order, including any reordering done in
                // the drag-sortable list. The button's DialogResult then closes the dialog.
                View.Stations.Clear();
                foreach (RadioStationListViewItem item in listView_ViewLsit.Items)
                {
                    View.Stations.Add(item.RadioStationData);
                }
            }
        }
        /// <summary>
        /// 日刊スポーツ局IDの取得をするスレッド
        /// </summary>
        /// <param name="arg">{cashFile, key}</param>
        private void GetNikkanIDThread(object arg)
        {
            
            object[] args = (object[])arg;
            object key = args[1];
            try
            {
                // Control.Invoke runs the delegate on the UI thread and rethrows its exception
                // here. A stale key therefore ends this worker through the outer catch.
                this.Invoke(new MethodInvoker(
                    delegate()
                    {
                        if (_getIDKey != key) throw new InvalidOperationException("Cancelされました。");
                        listView_IDList.Items.Clear();
                        this.label1.Text = "日刊スポーツ局ID取得中0%";
                    }));

                List<NikkanID> newIDs = new List<NikkanID>();
                // One request is made per station ID, from 0 to 999, strictly in sequence.
                for (int i = 0; i < 1000; i++)
                {
                    using (XmlTextReader reader = new XmlTextReader("http://tv.nikkansports.com/tv.php?mode=04&site=007&pageCharSet=UTF8&template=rss&shour=10&lhour=2&station=" + i.ToString("0000")))
                    {
                        reader.DtdProcessing = DtdProcessing.Ignore;
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                switch (reader.Name)
                                {
                                    case "category":
                                        string name = reader.ReadString();
                                        // Only the first category element counts. An ID whose feed
                                        // has none adds no entry and no row.
                                        newIDs.Add(new NikkanID(name, i));
                                        this.Invoke(new MethodInvoker(
                                            delegate()
                                            {
                                                if (_getIDKey != key) throw new InvalidOperationException("Cancelされました。");
                                                ListViewItem item = new ListViewItem();
                                                // Invoke waits until the delegate has run, so the
                                                // captured i still holds this iteration's ID. The
                                                // progress shows i/10 with one decimal, so i=250
                                                // displays 25.0%.
                                                item.Text = i.ToString("0000");
                                                item.SubItems.Add(name);
                                                listView_IDList.Items.Add(item);
                                                this.label1.Text = string.Format("日刊スポーツ局ID取得中{0:f1}%", i / 10.0);
                                            }));

                                        // The rest of the feed is read and discarded, so that
                                        // later category elements do not add the same ID again.
                                        while(reader.Read())
                                        {
                                            
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
                try
                {
                    this.Invoke(new MethodInvoker(
                        delegate()
                        {
                            // A superseded fetch throws here, before the cache is written, so only
                            // the newest fetch saves its list.
                            if (_getIDKey != key) throw new InvalidOperationException("Cancelされました。");

                            this.label1.Text = "日刊スポーツ局ID取得完了";
                        }));
                    if (!string.IsNullOrEmpty(args[0] as string))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(List<NikkanID>));
                        // FileMode.Create overwrites any existing cache. An IOException while
                        // saving is ignored, and the list on screen stays as it is.
                        using (FileStream stream = new FileStream(args[0] as string, FileMode.Create))
                        {
                            serializer.Serialize(stream, newIDs);
                        }
                    }
                }
                catch (IOException)
                { }
            }
            catch (InvalidOperationException ex)
            {
                // Control.Invoke fails with InvalidOperationException once the form is gone. That
                // failure is dropped, so reporting the failure cannot crash the worker.
                try
                {
                    this.Invoke(new MethodInvoker(
                        delegate()
                        {
                            this.label1.Text = "日刊スポーツ局ID取得失敗:" + ex.Message;
                        }));
                }
                catch (InvalidOperationException)
                { /*無視*/}
            }
        }

        /// <summary>
        /// 日刊スポーツ局ID選択リストがダブルクリックされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_IDList_DoubleClick(object sender, EventArgs e)
        {
            AddSelectNikkanID();
        }

        /// <summary>
        /// パネルに使用の追加が押された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_IDList_Add_Click(object sender, EventArgs e)
        {
            AddSelectNikkanID();
        }

        /// <summary>
        /// 日刊スポーツ局ID選択リストの選択項目が変更された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_IDList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView_IDList.SelectedItems.Count > 0)
            {
                // The preview always shows at most one station. An ID row with an empty name
                // clears the preview without adding anything.
                radioView1.Stations.Clear();
                ListViewItem item = listView_IDList.SelectedItems[0];
                if (!string.IsNullOrEmpty(item.SubItems[1].Text))
                {
                    int id = int.Parse(item.SubItems[0].Text);
                    radioView1.Stations.Add(new RadioStation(item.SubItems[1].Text, id));
                }
            }
        }

        /// <summary>
        /// 日刊スポーツのリスト再取得がされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_IDList_Refresh_Click(object sender, EventArgs e)
        {
            ParameterizedThreadStart getThread = new ParameterizedThreadStart(GetNikkanIDThread);
            // A new key supersedes any running fetch. Its next Invoke sees the mismatch and stops
            // it.
            getThread.BeginInvoke(new object[] { CashFileName, _getIDKey = new object() }, null, null);
        }

        private void AddSelectNikkanID()
        {
            // Only the first selected row is handled, because both branches break. A row with an
            // empty name adds nothing.
            foreach (ListViewItem item in listView_IDList.SelectedItems)
            {
                if (string.IsNullOrEmpty(item.SubItems[1].Text))
                {
                    /*空白を選択したときは無視*/
                    break;
                }
                int id = int.Parse(item.Text);
                // The input dialog starts with the row's name and ID. The new row is appended only
                // if the user confirms with OK.
                RadioStationInputDialog dialog = new RadioStationInputDialog();
                dialog.Title = item.SubItems[1].Text;
                dialog.NikkanSportsID = id;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    break;
                }
                listView_ViewLsit.Items.Add(new RadioStationListViewItem(dialog.RadioStationData));
                break;
            }
        }

        /// <summary>
        /// 対象局名リストがダブルクリックされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView_ViewLsit_DoubleClick(object sender, EventArgs e)
        {
            EditViewLsitItem();
        }

        /// <summary>
        /// 対象局名リストの新規登録項目が選択された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_ViewLsit_New_Click(object sender, EventArgs e)
        {
            // A blank input dialog is shown. The new row is added only when the user confirms with
            // OK.
            RadioStationInputDialog dialog = new RadioStationInputDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                listView_ViewLsit.Items.Add(new RadioStationListViewItem(dialog.RadioStationData));
            }
        }
        
        /// <summary>
        /// 編集（一つのみ編集可）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_ViewLsit_Edit_Click(object sender, EventArgs e)
        {
            EditViewLsitItem();
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_ViewLsit_Delete_Click(object sender, EventArgs e)
        {
            // The selection is copied first, because removing items changes SelectedItems while it
            // is being enumerated.
            List<ListViewItem> selected = new List<ListViewItem>();
            foreach (ListViewItem item in listView_ViewLsit.SelectedItems)
            {
                selected.Add(item);
            }
            foreach (ListViewItem item in selected)
            {
                listView_ViewLsit.Items.Remove(item);
            }
        }

        /// <summary>
        /// ViewLsitのアイテムを編集を行う
        /// </summary>
        private void EditViewLsitItem()
        {
            // Only the first selected row is edited. On cancel the row keeps its data, and on OK
            // the setter rewrites all five columns from the dialog's data.
            foreach (RadioStationListViewItem item in listView_ViewLsit.SelectedItems)
            {
                RadioStationInputDialog dialog = new RadioStationInputDialog();
                dialog.RadioStationData = item.RadioStationData;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    break;
                }
                item.RadioStationData = dialog.RadioStationData;
                break;
            }
        }
    }
}
