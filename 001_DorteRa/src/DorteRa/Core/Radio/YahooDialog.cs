/*
 * Lets the user pick an area and a category (AM, FM, TV, BS1, BS2) in a tree, and passes the
 * selected node's Name to YahooProgramGeter as its argument. Node Names carry that argument:
 * prefecture nodes hold the area code, category nodes hold "area,category", and station nodes hold
 * "area,category,index". Station names for a category are scraped from the listings page on a
 * worker thread and applied to the tree through BeginInvoke. They are cached in YahooArea.xml,
 * which the constructor reads and FormClosing writes, so a category with cached stations is not
 * downloaded again.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Serialization;

using DorteRa.Core.HTML;

namespace DorteRa.Core.Radio
{
    public partial class YahooDialog : Form
    {
        /// <summary>
        /// One entry of YahooArea.xml. AreaID holds a category node's whole Name, for example
        /// "tokyo,FM", not the bare area code. Stations lists that node's station names in tree
        /// order.
        /// </summary>
        public class YahooArea
        {
            public string AreaID { get; set; }
            public List<string> Stations { get; set; }
            public YahooArea(string areaID)
            {
                this.AreaID = areaID;
                this.Stations = new List<string>();
            }
            public YahooArea() : this(null) { }
        }
        /// <summary>
        /// Tree node for one area/category pair. StationLoaded records whether its station children
        /// have been filled from the cache or the web. That flag decides whether selecting the node
        /// starts a download and whether Reload is enabled.
        /// </summary>
        public class CategoryTreeNode : TreeNode
        {
            public string CategoryID { get; set; }
            public string AreaID { get; set; }
            public bool StationLoaded { get; set; }
        }

        /// <summary>
        /// Second comma field of the selected Name. Both "tokyo,FM" and "tokyo,FM,3" give "FM",
        /// while a prefecture node such as "tokyo" has a single field and gives null.
        /// </summary>
        public string CategoryText
        {
            get
            {
                if (string.IsNullOrEmpty(GeterArgText))
                    return null;
                string[] s = GeterArgText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (s.Length < 2)
                    return null;
                return s[1];
            }
        }
        /// <summary>
        /// First comma field of the selected Name, which is the area code. It is null when nothing
        /// is selected or the Name is empty.
        /// </summary>
        public string AreaText
        {
            get
            {
                if (string.IsNullOrEmpty(GeterArgText))
                    return null;
                string[] s = GeterArgText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (s.Length < 1)
                    return null;
                return s[0];
            }
        }
        public string GeterArgText
        {
            get
            {
                if (this.treeView_Station.SelectedNode == null)
                    return null;
                return this.treeView_Station.SelectedNode.Name;
            }
            // Selects the first node at any depth whose Name equals the value. If no node matches,
            // a new top-level node with that Text and Name is added and selected, so a saved
            // argument still shows even when it is not in the tree. A null or empty value leaves
            // the selection as it is.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    TreeNode[] n = this.treeView_Station.Nodes.Find(value, true);
                    if (n.Length > 0)
                    {
                        this.treeView_Station.SelectedNode = n[0];
                        return;
                    }
                    TreeNode n3 = new TreeNode { Text = value, Name = value };
                    this.treeView_Station.Nodes.Add(n3);
                    this.treeView_Station.SelectedNode = n3;
                }
            }
        }

        public YahooDialog()
        {
            this.InitializeComponent();

            // The Tag becomes each prefecture node's Name and so the area part of every argument;
            // only the Text is displayed.
            var list = new[]
            {
                new {Tag="hokk", Text="北海道"},
                new {Tag="aomori", Text="青森"},
                new {Tag="iwate", Text="岩手"},
                new {Tag="akita", Text="秋田"},
                new {Tag="yamagata", Text="山形"},
                new {Tag="miya", Text="宮城"},
                new {Tag="fuku", Text="福島"},
                new {Tag="tochigi", Text="栃木"},
                new {Tag="gunma", Text="群馬"},
                new {Tag="ibaraki", Text="茨城"},
                new {Tag="tokyo", Text="東京"},
                new {Tag="kanagawa", Text="神奈川"},
                new {Tag="saitama", Text="埼玉"},
                new {Tag="chiba", Text="千葉"},
                new {Tag="yamanasi", Text="山梨"},
                new {Tag="niigata", Text="新潟"},
                new {Tag="nagano", Text="長野"},
                new {Tag="ishikawa", Text="石川"},
                new {Tag="toyama", Text="富山"},
                new {Tag="fukui", Text="福井"},
                new {Tag="sizu", Text="静岡"},
                new {Tag="aichi", Text="愛知"},
                new {Tag="gifu", Text="岐阜"},
                new {Tag="mie", Text="三重"},
                new {Tag="wakayama", Text="和歌山"},
                new {Tag="nara", Text="奈良"},
                new {Tag="siga", Text="滋賀"},
                new {Tag="kyoto", Text="京都"},
                new {Tag="osaka", Text="大阪"},
                new {Tag="hyougo", Text="兵庫"},
                new {Tag="tokusima", Text="徳島"},
                new {Tag="ehime", Text="愛媛"},
                new {Tag="kouchi", Text="高知"},
                new {Tag="kagawa", Text="香川"},
                new {Tag="okayama", Text="岡山"},
                new {Tag="hirosima", Text="広島"},
                new {Tag="tottori", Text="鳥取"},
                new {Tag="shimane", Text="島根"},
                new {Tag="yamagchi", Text="山口"},
                new {Tag="fukuoka", Text="福岡"},
                new {Tag="saga", Text="佐賀"},
                new {Tag="kumamoto", Text="熊本"},
                new {Tag="nagasaki", Text="長崎"},
                new {Tag="oita", Text="大分"},
                new {Tag="miyazaki", Text="宮崎"},
                new {Tag="kagosima", Text="鹿児島"},
                new {Tag="nawa", Text="沖縄"}
            };
            foreach (var l in list)
            {
                this.treeView_Station.Nodes.Add(new TreeNode { Text = l.Text, Name = l.Tag });
            }
            // Every prefecture gets the same five category children. Each child's Name
            // "area,category" is both the argument for that category and the key YahooArea.AreaID
            // stores.
            foreach (TreeNode n in this.treeView_Station.Nodes)
            {
                n.Nodes.Add(new CategoryTreeNode { Text = "AM", Name = n.Name + ",AM", AreaID = n.Name, CategoryID = "AM" });
                n.Nodes.Add(new CategoryTreeNode { Text = "FM", Name = n.Name + ",FM", AreaID = n.Name, CategoryID = "FM" });
                n.Nodes.Add(new CategoryTreeNode { Text = "TV", Name = n.Name + ",TV", AreaID = n.Name, CategoryID = "TV" });
                n.Nodes.Add(new CategoryTreeNode { Text = "BS1", Name = n.Name + ",BS1", AreaID = n.Name, CategoryID = "BS1" });
                n.Nodes.Add(new CategoryTreeNode { Text = "BS2", Name = n.Name + ",BS2", AreaID = n.Name, CategoryID = "BS2" });
            }

            // Restores cached station lists without touching the network. Each entry is matched to
            // a node by its Name, and its stations are added. The node is then marked loaded so
            // that selecting it does not fetch again.
            var ks = SettingSerializer.Load<List<YahooArea>>("YahooArea.xml");
            foreach (YahooArea ss in ks)
            {
                TreeNode[] n = this.treeView_Station.Nodes.Find(ss.AreaID, true);
                if (n.Length > 0)
                {
                    // If the first match is not a CategoryTreeNode (for example a prefecture
                    // code), the entry is skipped.
                    CategoryTreeNode n1 = n[0] as CategoryTreeNode;
                    if (n1 != null)
                    {
                        int z = 0;
                        foreach (string s in ss.Stations)
                        {
                            // Indexes count from 0, giving the same "area,category,index" Names
                            // that LoadStation creates.
                            n1.Nodes.Add(new TreeNode { Text = s, Name = ss.AreaID + "," + (z++) });
                        }
                        n1.StationLoaded = true;
                    }
                }
            }
        }

        private void YahooDialog_Load(object sender, EventArgs e)
        {
        }

        private void YahooDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Rebuilds the cache from the two upper tree levels. A category with no station
            // children is left out of the file, so an unloaded category stays unloaded next time.
            var ks = new List<YahooArea>();
            foreach (TreeNode n in this.treeView_Station.Nodes)
            {
                foreach (TreeNode n1 in n.Nodes)
                {
                    var ss = new YahooArea(n1.Name);
                    foreach (TreeNode n2 in n1.Nodes)
                    {
                        ss.Stations.Add(n2.Text);
                    }
                    if (ss.Stations.Count > 0)
                        ks.Add(ss);
                }
            }

            try
            {
                // A SettingSerializerException is swallowed so the dialog still closes; the lost
                // stations are simply fetched again on a later selection.
                SettingSerializer.Save("YahooArea.xml", ks);
            }
            catch (SettingSerializerException) { }
        }

        /// <summary>
        /// If the selected category has no stations yet, this starts the background fetch. For any
        /// selected node, the preview is then reset to one station that uses YahooProgramGeter with
        /// the selected Name as its argument.
        /// </summary>
        private void treeView_Station_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var n = e.Node as CategoryTreeNode;
            if (n != null)
            {
                if (!n.StationLoaded)
                {
                    this.LoadStation(n);
                }
            }

            this.radioView1.Stations.Clear();
            var s = new RadioView.RadioViewStation(e.Node.Text);
            s.Geter = new YahooProgramGeter();
            s.Option = this.GeterArgText;
            this.radioView1.Stations.Add(s);
        }

        private void treeView_Station_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// A right-click does not change the TreeView selection by itself. Selecting the node here
        /// makes the context menu, and Reload, act on the node that was clicked.
        /// </summary>
        private void treeView_Station_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.treeView_Station.SelectedNode = e.Node;
        }

        /// <summary>
        /// Reload is offered only for a category whose stations are already loaded. An unloaded
        /// category is fetched on selection instead, and prefecture or station nodes get nothing.
        /// </summary>
        private void contextMenuStrip_Tree_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var n = this.treeView_Station.SelectedNode as CategoryTreeNode;
            if (n != null)
            {
                this.toolStripMenuItem_Reload.Enabled = n.StationLoaded;
            }
            else
            {
                this.toolStripMenuItem_Reload.Enabled = false;
            }
        }

        private void toolStripMenuItem_Reload_Click(object sender, EventArgs e)
        {
            var n = this.treeView_Station.SelectedNode as CategoryTreeNode;
            if (n != null)
            {
                // The old stations disappear at once. StationLoaded stays true during the fetch,
                // so Reload stays enabled and can start a second, overlapping fetch.
                n.Nodes.Clear();
                this.LoadStation(n);
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the listings page for the current date in the default handler. It needs both area
        /// and category, so a selected prefecture node does nothing, and any error from starting
        /// the process is ignored.
        /// </summary>
        private void button_Test_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.CategoryText) && !string.IsNullOrEmpty(this.AreaText))
            {
                try
                {
                    System.Diagnostics.Process.Start(YahooProgramGeter.CreatePath(DateTime.Now, this.AreaText, this.CategoryText));
                }
                catch { }
            }
        }

        /// <summary>
        /// Does the download on a new thread so the dialog stays responsive. The tree is only
        /// changed inside delegates that BeginInvoke runs on the UI thread. BeginInvoke throws
        /// InvalidOperationException when the form's handle is gone, for example after the dialog
        /// was closed during the download, and the result is then dropped.
        /// </summary>
        private void LoadStation(CategoryTreeNode areaNode)
        {
            if (areaNode == null)
                throw new ArgumentNullException("areaNode");

            new Thread(((ThreadStart)delegate
            {
                try
                {
                    MethodInvoker mi = null;
                    {
                        var list = this.GetStation(areaNode.AreaID, areaNode.CategoryID);
                        try
                        {
                            if (mi == null)
                                mi = delegate
                                {
                                    // Clearing here as well as in Reload replaces any cached
                                    // children, so a fetch leaves exactly the downloaded list.
                                    areaNode.Nodes.Clear();
                                    int i = 0;
                                    foreach (var l in list)
                                    {
                                        var nodeName = areaNode.AreaID + "," + areaNode.CategoryID + "," + (i++);
                                        // With searchAllChildren false this looks only at
                                        // top-level nodes. The only node it can find is a
                                        // placeholder that the GeterArgText setter added for a
                                        // saved station argument.
                                        var nodes = this.treeView_Station.Nodes.Find(nodeName, false);
                                        if (nodes.Length > 0)
                                        {
                                            nodes[0].Text = l;
                                            // The placeholder is taken off the root and moved
                                            // under its category with the downloaded name as its
                                            // Text, instead of leaving a duplicate.
                                            nodes[0].Remove();
                                            areaNode.Nodes.Add(nodes[0]);
                                        }
                                        else
                                            areaNode.Nodes.Add(new TreeNode { Text = l, Name = nodeName });
                                    }
                                    areaNode.Expand();
                                    // The flag is set only after the children are in place. During
                                    // a first fetch, and after a failed one, it stays false, so
                                    // selecting the node again retries.
                                    areaNode.StationLoaded = true;
                                };
                            this.BeginInvoke(mi);
                        }
                        catch (InvalidOperationException) { }
                    }
                }
                catch (RadioProgramGeterException ex)
                {
                    // The error is shown on the UI thread with the dialog as owner; as with the
                    // success path, it is dropped if the form is gone.
                    MethodInvoker mi = delegate
                    {
                        MessageBox.Show(this, "局の一覧を取得出来ませんでした。\r\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    };
                    try
                    {
                        this.BeginInvoke(mi);
                    }
                    catch (InvalidOperationException) { }
                }
            })).Start();
        }

        /// <summary>
        /// Downloads the listings page for one area and category, decodes it as EUC-JP, and reads
        /// it in two passes with one HTMLReader: first the channel count, then that many station
        /// names. Web and IO failures, and a channel count that cannot be parsed, are rethrown as
        /// RadioProgramGeterException.
        /// </summary>
        private string[] GetStation(string area, string category)
        {
            if (string.IsNullOrEmpty(area))
                throw new ArgumentNullException("area");
            if (string.IsNullOrEmpty(category))
                throw new ArgumentNullException("category");

            var list = new List<string>();
            try
            {
                using (var client = new WebClient())
                {
                    var path = "http://tv.yahoo.co.jp/listings/?detail=1&gcode=0&cal=0&type=normal&category=" + category + "&area=" + area;
                    using (var stream = client.OpenRead(path))
                    using (var sr = new StreamReader(stream, Encoding.GetEncoding("EUC-JP")))
                    {
                        var hr = new HTMLReader(sr.ReadToEnd());
                        int channelSize = 0;
                        //  チャンネル数を取得
                        while (hr.Read())
                        {
                            if (hr.State == HTMLReaderState.BeginTag)
                            {
                                var atr = hr.Attributes["class"];
                                if (atr != null && atr.Value.StartsWith("channel"))
                                {
                                    try
                                    {
                                        // The count is the text after the 7-character "channel"
                                        // prefix of the class value; for example, class "channel5"
                                        // gives 5.
                                        channelSize = int.Parse(atr.Value.Substring(7));
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new RadioProgramGeterException(ex);
                                    }
                                }
                            }
                        }

                        //  放送局名を取得
                        while (hr.Read())
                        {
                            if (hr.State == HTMLReaderState.BeginTag)
                            {
                                var atr = hr.Attributes["class"];
                                // The match is case-insensitive, unlike the "channel" test above.
                                if (atr != null && atr.Value.ToLower().StartsWith("station"))
                                {
                                    list.Add(hr.ReadTagText());
                                    // If the first pass found no "channel" class, it has already
                                    // read to the end. This loop then reads nothing and the result
                                    // is empty.
                                    if (list.Count >= channelSize)
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                throw new RadioProgramGeterException(ex);
            }
            catch (IOException ex)
            {
                throw new RadioProgramGeterException(ex);
            }

            return list.ToArray();
        }
    }
}
