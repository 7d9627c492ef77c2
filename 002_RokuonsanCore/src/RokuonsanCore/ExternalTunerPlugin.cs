/*
 * Holds the settings of a tuner driven by an outside command: a command text, one text per band
 * (AM, FM, SW, TV) and a flag for waiting on the command. SettingTuner edits these values through
 * a dialog. The Settings property turns them into string pairs for storage and reads them back.
 * CreateTuner hands the current values to a new ExternalTuner, so a later change reaches only
 * tuners created after it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    [Guid("94F5685B-606A-4be8-B34A-2018ADD73D01")]
    public class ExternalTunerPlugin : BaseTunerPlugin
    {
        /// <summary>
        /// Passed on to ExternalTuner. It is true unless the dialog or a stored setting turns it
        /// off.
        /// </summary>
        private bool _waitCommand;
        /// <summary>
        /// Null until the dialog or Settings sets it. CreateTuner passes it on as it stands, null
        /// included.
        /// </summary>
        private string _commandText;
        private string _amText;
        private string _fmText;
        private string _swText;
        private string _tvText;

        public override string Title
        {
            get { return "外部チューナ"; }
        }

        public override string Description
        {
            get { return "外部のツールを使用してチューナを操作します。"; }
        }

        public string CommandText
        {
            get { return _commandText; }
            set { _commandText = value; }
        }

        public string AMText
        {
            get { return _amText; }
            set { _amText = value; }
        }

        public string FMText
        {
            get { return _fmText; }
            set { _fmText = value; }
        }

        public string SWText
        {
            get { return _swText; }
            set { _swText = value; }
        }

        public string TVText
        {
            get { return _tvText; }
            set { _tvText = value; }
        }

        public bool WaitCommand
        {
            get { return this._waitCommand; }
            set { this._waitCommand = value; }
        }

        public ExternalTunerPlugin()
        {
            // Only WaitCommand gets a default; the five texts start null.
            this.WaitCommand = true;
        }

        public override ITuner CreateTuner()
        {
            return new ExternalTuner(this.CommandText, this.AMText, this.FMText, this.SWText, this.TVText, this.WaitCommand);
        }

        public override DialogResult SettingTuner(IWin32Window dialogOwner)
        {
            Rokuonsan.ExternalTunerDialog d = null;

            d = new Rokuonsan.ExternalTunerDialog();

            d.CommandText = this.CommandText;
            d.AMText = this.AMText;
            d.FMText = this.FMText;
            d.SWText = this.SWText;
            d.TVText = this.TVText;
            d.WaitCommand = this.WaitCommand;

            // Values go back into the plugin only on OK. On any other result the dialog's edits
            // are dropped and the method reports Cancel.
            if (DialogResult.OK == d.ShowDialog(dialogOwner))
            {
                this.CommandText = d.CommandText;
                this.AMText = d.AMText;
                this.FMText = d.FMText;
                this.SWText = d.SWText;
                this.TVText = d.TVText;
                this.WaitCommand = d.WaitCommand;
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

                d["CommandText"] = this.CommandText;
                d["AMText"] = this.AMText;
                d["FMText"] = this.FMText;
                d["SWText"] = this.SWText;
                d["TVText"] = this.TVText;
                // Stored as bool.ToString(), which gives "True" or "False"; Boolean.TryParse in
                // the setter reads either back.
                d["WaitCommand"] = this.WaitCommand.ToString();

                return d;
            }
            set
            {
                string tmpString = null;

                // Each key below is optional: a missing key keeps the current value, so a partial
                // dictionary updates only what it holds.
                if (null == value) throw new ArgumentNullException("Settings");

                if (value.TryGetValue("CommandText", out tmpString))
                {
                    this.CommandText = tmpString;
                }
                if (value.TryGetValue("AMText", out tmpString))
                {
                    this.AMText = tmpString;
                }
                if (value.TryGetValue("FMText", out tmpString))
                {
                    this.FMText = tmpString;
                }
                if (value.TryGetValue("SWText", out tmpString))
                {
                    this.SWText = tmpString;
                }
                if (value.TryGetValue("TVText", out tmpString))
                {
                    this.TVText = tmpString;
                }
                if (value.TryGetValue("WaitCommand", out tmpString))
                {
                    bool tmpBool = false;
                    // A text that isn't a boolean is ignored, and WaitCommand keeps its value.
                    if (Boolean.TryParse(tmpString, out tmpBool))
                    {
                        this.WaitCommand = tmpBool;
                    }
                }
            }
        }
    }
}
