/*
 * Holds five VH7PC tuner settings and passes them into each tuner it creates. SettingTuner edits
 * them through a dialog, and the Settings dictionary stores them as strings for persistence. The
 * defaults match the tuner's own: auto power-off on with a 10 s interval, and mute, set-auto and
 * auto all on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RokuonsanCore
{
    [Guid("0CA851C3-DFBE-4b88-8BE7-2C6FB998C428")]
    public class VH7PCTunerPlugin : DeviceIOTunerPlugin
    {
        public override string Title
        {
            get { return "VH7PC"; }
        }
        public override string Description
        {
            get { return "VH7PCを操作可能にします。"; }
        }

		public bool AutoPowerOff
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _autoPowerOff;  }
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_autoPowerOff = value;
				
			}
		}
		public bool Mute
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _mute; }
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_mute = value;
			}
		}
		public bool SetAuto
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _setAuto; }
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_setAuto = value;
			}
		}
		public bool Auto
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return _auto; }
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_auto = value;
			}
		}
		public int PowerOffInterval
		{
			get { return _powerOffInterval; }
			set { _powerOffInterval = value; }
		}

		private bool _autoPowerOff = true;
		private bool _mute = true;
		private bool _setAuto = true;
		private bool _auto = true;
		private int _powerOffInterval = 10;
        public VH7PCTunerPlugin()
        {
        }
		public override ITuner CreateTuner()
		{
			// The settings are passed by value when the tuner is created, so later changes here do
			// not reach tuners that already exist.
			return new VH7PCTuner(AutoPowerOff, PowerOffInterval, Mute, SetAuto, Auto, DeviceNumber);
		}
		/// <summary>
		/// Copies the settings into the dialog and copies them back only on OK; any other result
		/// returns Cancel and leaves the settings unchanged.
		/// </summary>
		public override DialogResult SettingTuner(IWin32Window dialogOwner)
		{
            Rokuonsan.VH7PCDialog dlg;
            dlg = new Rokuonsan.VH7PCDialog();
			dlg.AutoPowerOff = AutoPowerOff;
			dlg.Mute = Mute;
			dlg.SetAuto = SetAuto;
			dlg.Auto = Auto;
			dlg.PowerOffInterval = PowerOffInterval;
            if (DialogResult.OK == dlg.ShowDialog(dialogOwner))
            {
				AutoPowerOff = dlg.AutoPowerOff;
				Mute = dlg.Mute;
				SetAuto = dlg.SetAuto;
				Auto = dlg.Auto;
				PowerOffInterval = dlg.PowerOffInterval;
                return DialogResult.OK;
            }
            return DialogResult.Cancel;
		}

		protected override Dictionary<string, string> Settings
		{
			get
			{
				// bool.ToString yields True or False, which bool.TryParse in the setter reads
				// back.
				Dictionary<string, string> settigns = new Dictionary<string, string>();
				settigns["AutoPowerOff"] = AutoPowerOff.ToString();
				settigns["Mute"] = Mute.ToString();
				settigns["SetAuto"] = SetAuto.ToString();
				settigns["Auto"] = Auto.ToString();
				settigns["PowerOffInterval"] = PowerOffInterval.ToString();
				return settigns;
			}
			set
			{
				string v;
				// A null dictionary throws, while missing or unparsable keys keep their current
				// values, so a partial dictionary changes only the keys it holds.
				if (value == null) throw new ArgumentNullException("Settings");
				if (value.TryGetValue("AutoPowerOff", out v))
				{
					bool b = false;
					if (bool.TryParse(v, out b))
						AutoPowerOff = b;
				}
				if (value.TryGetValue("Mute", out v))
				{
					bool b = false;
					if (bool.TryParse(v, out b))
						Mute = b;
				}
				if (value.TryGetValue("SetAuto", out v))
				{
					bool b = false;
					if (bool.TryParse(v, out b))
						SetAuto = b;
				}
				if (value.TryGetValue("Auto", out v))
				{
					bool b = false;
					if (bool.TryParse(v, out b))
						Auto = b;
				}
				if (value.TryGetValue("PowerOffInterval", out v))
				{
					int i = 0;
					if (int.TryParse(v, out i))
						PowerOffInterval = i;
				}
			}
		}

	}
}
