/*
 * Base for plugins whose tuner is a HID device. It keeps the zero-based device number, lets the
 * user change it in a dialog, and stores it through Settings as a decimal string.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace RokuonsanCore
{
    public abstract class HidTunerPlugin : BaseTunerPlugin
    {
        private int _deviceNumber;

        protected int DeviceNumber
        {
            get { return this._deviceNumber; }
            set { this._deviceNumber = value; }
        }

        public override DialogResult SettingTuner(IWin32Window dialogOwner)
        {
            Rokuonsan.HIDTunerDialog d = null;

            d = new Rokuonsan.HIDTunerDialog();

            d.TunerNumber = this.DeviceNumber;

            // The number is taken back only on OK. Any other dialog result reports Cancel and
            // keeps the old number.
            if (DialogResult.OK == d.ShowDialog(dialogOwner))
            {
                this.DeviceNumber = d.TunerNumber;


                return DialogResult.OK;
            }
            else
            {
                return DialogResult.Cancel;
            }
        }

        protected override Dictionary<string, string> Settings
        {
            get
            {
                Dictionary<string, string> d = null;

                d = new Dictionary<string, string>();
                d["DeviceNumber"] = this.DeviceNumber.ToString();
                return d;
            }
            set
            {
                int tmpInt = 0;
                string tmpString = null;

                if (null == value) throw new ArgumentNullException("Settings");

                // A missing key, or a text that isn't an integer, keeps the current number; a null
                // dictionary throws.
                if (value.TryGetValue("DeviceNumber", out tmpString))
                {
                    tmpInt = 0;
                    if (Int32.TryParse(tmpString, out tmpInt))
                    {
                        this.DeviceNumber = tmpInt;
                    }
                }
            }
        }
    }
}
