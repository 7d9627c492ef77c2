/*
 * Lets the user pick a Radiko setting of the form "stationID,areaNumber", with the station ID in
 * textBox_Input and the area number in numericUpDown1. SelectID joins the two fields when read and
 * splits a string back into them when written. Every change to either field rebuilds radioView1
 * with one preview station that uses the shared _geter. The predefined menu fills both fields at
 * once, and the test button opens the area's program list in the default browser.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DorteRa.Core.HTML;

namespace DorteRa.Core.Radio
{
    public partial class RadikoDialog : Form
    {
        /// <summary>
        /// One program getter, created in the constructor and handed to every preview station the
        /// dialog builds.
        /// </summary>
        RadikoProgramGeter _geter;


        /// <summary>
        /// ここに定義した局はテストなしでカンタンに設定できる
        /// </summary>
        RadikoIdItem[] _idItems =
        {
            new RadikoIdItem(){StationName="TBSラジオ",ID="TBS,13"},
            new RadikoIdItem(){StationName="文化放送",ID="QRR,13"},
            new RadikoIdItem(){StationName="ニッポン放送",ID="LFR,13"},
            new RadikoIdItem(){StationName="ラジオNIKKEI",ID="NSB,13"},
            new RadikoIdItem(){StationName="INTERFM",ID="INT,13"},
            new RadikoIdItem(){StationName="TOKYO FM",ID="FMT,13"},
            new RadikoIdItem(){StationName="J-WAVE",ID="FMJ,13"},
            new RadikoIdItem(){StationName="ABC",ID="ABC,27"},
            new RadikoIdItem(){StationName="MBS",ID="MBS,27"},
            new RadikoIdItem(){StationName="ラジオ大阪",ID="OBC,27"},
            new RadikoIdItem(){StationName="FMこころ",ID="CCL,27"},
            new RadikoIdItem(){StationName="FM802",ID="802,27"},
            new RadikoIdItem(){StationName="FM大阪",ID="FMO,27"},
        };


        public string SelectID
        {
            get
            {
                // The result always contains a comma, so it is never empty; for example "TBS" and
                // 13 give "TBS,13".
                return textBox_Input.Text + "," + numericUpDown1.Value.ToString();
            }
            set
            {
                if (value == null)
                    value = "";

                // Empty pieces are dropped, so "TBS," yields only "TBS" and leaves the area number
                // as it was.
                string[] items = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length > 0)
                    textBox_Input.Text = items[0];
                if (items.Length > 1)
                {
                    int id = 0;
                    // A non-numeric area leaves id at 0; assigning a value outside
                    // numericUpDown1's Minimum to Maximum range throws
                    // ArgumentOutOfRangeException.
                    int.TryParse(items[1], out id);

                    numericUpDown1.Value = id;
                }
            }
        }


        public RadikoDialog()
        {
            _geter = new RadikoProgramGeter();
            InitializeComponent();

        }


        private void MufiSelectDialog_Load(object sender, EventArgs e)
        {
        }



        private void button_OK_Click(object sender, EventArgs e)
        {
        }



        private void comboBox_IDs_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBox_IDs_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBox_Input_TextChanged(object sender, EventArgs e)
        {
            // The preview holds at most one station, and both its id and its Option are the full
            // combined string.
            radioView1.Stations.Clear();
            if (!string.IsNullOrEmpty(SelectID))
            {
                string id = SelectID;

                RadioView.RadioViewStation rstation = new RadioView.RadioViewStation(id);
                rstation.Geter = _geter;
                rstation.Option = SelectID;

                radioView1.Stations.Add(rstation);
            }
            else
            {
                radioView1.Stations.Clear();
            }
        }

        private void button_Test_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(SelectID))
            {
                string[] ss = SelectID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (ss.Length >= 2)
                {
                    try
                    {
                        // ss[1] is the area number, so area 13 opens the today list for
                        // area_id=JP13; any failure to start the browser is ignored.
                        System.Diagnostics.Process.Start("http://radiko.jp/v2/api/program/today?area_id=JP" + ss[1]);
                    }
                    catch
                    {

                    }
                }
            }
        }




        private class RadikoIdItem
        {
            public string StationName
            {
                get;
                set;
            }
            public string ID
            {
                get;
                set;
            }

            public string Text
            {
                get
                {
                    if (string.IsNullOrEmpty(ID))
                        return StationName;
                    return StationName + " : " + ID;
                }
            }

            public RadikoIdItem This
            {
                get { return this; }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // A fresh menu is built on every click, and each item carries its station's combined
            // ID in Tag.
            ContextMenuStrip menu = new ContextMenuStrip();

            foreach (RadikoIdItem item in _idItems)
            {
                ToolStripMenuItem pitem = new ToolStripMenuItem();

                pitem.Text = item.StationName;
                pitem.Tag = item.ID;
                pitem.Click += pitem_Click;

                menu.Items.Add(pitem);
            }

            // new Point() is (0,0), so the menu opens at the top-left corner of button1.
            menu.Show(button1, new Point());
        }

        void pitem_Click(object sender, EventArgs e)
        {
            // Setting SelectID updates both controls, and their change handlers then refresh the
            // preview.
            SelectID = ((ToolStripMenuItem)sender).Tag.ToString();
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // Reuses the text handler so the preview also follows area changes; that handler
            // ignores sender and e, so nulls are passed.
            textBox_Input_TextChanged(null, null);
        }

    }
}
