/*
 * Edits one tray-icon number, 0 to 10000, held directly in the numeric control; the "..." button
 * opens NotifyIconSettingDialog seeded with the current number and copies its choice back only
 * when that dialog returns OK. The OK and Cancel buttons close the form through their DialogResult
 * settings, so their empty handlers need no code.
 */
using System.Windows.Forms;

namespace DorteRa.Core
{
    public partial class CustomizableNotifyIconListenerDialog : Form
    {
        public CustomizableNotifyIconListenerDialog()
        {
            InitializeComponent();
        }

        public int IconID
        {
            get
            {
                return decimal.ToInt32(numericUpDown_IconID.Value);
            }
            set
            {
                // Assigning NumericUpDown.Value outside its range (0 to 10000 here) throws
                // ArgumentOutOfRangeException, so callers must pass a value in that range.
                numericUpDown_IconID.Value = value;
            }
        }
        private void button_OK_Click(object sender, System.EventArgs e)
        {
        }

        private void button_Cancel_Click(object sender, System.EventArgs e)
        {
        }

        private void button_Edit_Click(object sender, System.EventArgs e)
        {
            using (NotifyIconSettingDialog dialog = new NotifyIconSettingDialog())
            {
                dialog.SelectIconIndex = this.IconID;
                if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog(this))
                {
                    this.IconID = dialog.SelectIconIndex;
                }
            }
        }

        private void CustomizableNotifyIconListenerDialog_Load(object sender, System.EventArgs e)
        {
        }
    }
}
