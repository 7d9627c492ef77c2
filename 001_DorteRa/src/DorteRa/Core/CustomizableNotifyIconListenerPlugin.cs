/*
 * Key-listener plugin that shows a tray icon picked by number from a shared settings list and
 * turns mouse events on it into key events. Param carries the icon number followed by the base
 * plugin's own parameters. CreateKeyListener shares one NotifyIcon per icon number across every
 * listener through a static dictionary, using the icon's Tag as a reference count so the icon is
 * hidden and disposed when its last listener goes away. The settings list is read lazily from an
 * XML file beside the executable and can be written back with SaveNotifyIconSetting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DorteRa.Core
{
    [Guid("541485C1-A3E2-4665-B134-B389F902538C")]
    public class CustomizableNotifyIconListenerPlugin : BaseNotifyIconListenerPlugin
    {
        /// <summary>
        /// Static cache shared by all plugin instances; it stays null until the first read of
        /// NotifyIconSettings, which loads it once.
        /// </summary>
        private static List<CustomizableNotifyIconSetting> _notifyIconSettings = null;
        /// <summary>
        /// Keyed by icon number; each entry's Tag holds how many live listeners use that
        /// NotifyIcon.
        /// </summary>
        private static Dictionary<int, NotifyIcon> _notifyIconDictionary = new Dictionary<int, NotifyIcon>();
        internal static List<CustomizableNotifyIconSetting> NotifyIconSettings
        {
            get
            {
                if (CustomizableNotifyIconListenerPlugin._notifyIconSettings == null)
                {
                    CustomizableNotifyIconListenerPlugin._notifyIconSettings = CustomizableNotifyIconListenerPlugin.LoadNotifyIconSetting();
                }
                return CustomizableNotifyIconListenerPlugin._notifyIconSettings;
            }
        }

        public static Guid ListenerPluginGuid
        {
            // Reads the Guid attribute on this class; KeyBind.ListenerGUID and the manager's
            // plugin collection use this value to find the plugin.
            get { return typeof(CustomizableNotifyIconListenerPlugin).GUID; }
        }


        public IContainer Components
        {
            get;
            private set;
        }

        private int _iconID = 0;
        public int IconID
        {
            get { return this._iconID; }
            set
            {
                // A negative value throws only when it differs from the current one; the default
                // of 0 is always accepted.
                if (this._iconID != value)
                {
                    if (value < 0) throw new ArgumentOutOfRangeException("value");
                    this._iconID = value;
                }
            }
        }
        public CustomizableNotifyIconListenerPlugin(IContainer components):this(components,null)
        {

        }
        public CustomizableNotifyIconListenerPlugin(IContainer components, Form form)
            : base(NotifyIconEventFlag.Full, form)
        {
            // The container is required because every NotifyIcon this plugin creates is added to
            // it.
            if (components == null) throw new ArgumentNullException("components");
            this.Components = components;
        }

        public override string Name
        {
            get { return "カスタマイズ操作専用タスクトレイ"; }
        }

        public override string Description
        {
            get { return "カスタマイズ操作専用のタスクトレイを作成し、マウス操作をサポートします。"; }
        }

        public override System.Guid Guid
        {
            get { return CustomizableNotifyIconListenerPlugin.ListenerPluginGuid; }
        }

        public override string Param
        {
            // A null base.Param concatenates as empty, so an icon number of 3 with no base
            // parameters gives "3,".
            get { return this.IconID.ToString() + "," + base.Param; }
            set
            {
                // Both parts are reset before parsing, so a null or empty value leaves IconID 0
                // and base.Param null.
                this.IconID = 0;
                base.Param = null;
                if (!string.IsNullOrEmpty(value))
                {
                    // Empty entries are dropped, so ",x" gives ["x"]: the number then fails to
                    // parse, IconID stays 0, and the base gets no parameters.
                    string[] param = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (param.Length > 0)
                    {
                        try
                        {
                            // A non-numeric or negative first entry is swallowed here (the IconID
                            // setter throws on negatives), leaving IconID at 0.
                            this.IconID = int.Parse(param[0]);
                        }
                        catch (Exception) { }
                    }
                    if(param.Length > 1)
                    {
                        // Example: "3,a,b" gives IconID 3 and base.Param "a,b".
                        base.Param = string.Join(",", param, 1, param.Length - 1);
                    }
                }
            }
        }

        public override DialogResult ShowEditParamDialog(IWin32Window parent)
        {
            using (CustomizableNotifyIconListenerDialog dialog = new CustomizableNotifyIconListenerDialog())
            {
                dialog.IconID = this.IconID;
                // The base dialog opens only after this one returns OK, and IconID is committed
                // only when both return OK; cancelling either returns Cancel.
                if (dialog.ShowDialog(parent) == System.Windows.Forms.DialogResult.OK
                    && base.ShowEditParamDialog(parent) == System.Windows.Forms.DialogResult.OK)
                {
                    this.IconID = dialog.IconID;
                    return System.Windows.Forms.DialogResult.OK;
                }
            }
            return System.Windows.Forms.DialogResult.Cancel;
        }

        public override IKeyListener CreateKeyListener()
        {
            // Refuses to create a listener when none of the requested event flags is among the
            // allowed ones.
            if ((this.NotifyIconEventFlag & this.AllowNotifyIconEventFlag) == 0)
            {
                throw new KeyListenerException("NotifyIconEventFlagによってイベント生成が出来ません。");
            }
            // A new icon is built only for an icon number not yet in use; later calls reuse the
            // shared one.
            if (!_notifyIconDictionary.ContainsKey(this.IconID))
            {
                NotifyIcon notifyIcon = new NotifyIcon(this.Components);
                // An icon number past the end of the settings list gets no settings, so it ends
                // with the placeholder text and the fallback icon.
                if (CustomizableNotifyIconListenerPlugin.NotifyIconSettings.Count > this.IconID)
                {
                    CustomizableNotifyIconSetting setting = CustomizableNotifyIconListenerPlugin.NotifyIconSettings[this.IconID];
                    string text = setting.IconName;
                    text = string.IsNullOrEmpty(text) ? "未設定" : text;
                    // NotifyIcon.Text rejects text of 64 or more characters, so a 70-character
                    // name becomes its first 62 characters plus an ellipsis, 63 in all.
                    text = text.Length > 63 ? text.Substring(0, 62) + "…" : text;
                    notifyIcon.Text = text;
                    try
                    {
                        // If the path is rejected with ArgumentException or names a missing file,
                        // Icon stays null and the fallback below applies.
                        notifyIcon.Icon = Icon.ExtractAssociatedIcon(setting.IconPath);
                    }
                    catch (ArgumentException) { }
                    catch (System.IO.FileNotFoundException) { }
                }
                if (string.IsNullOrEmpty(notifyIcon.Text))
                {
                    notifyIcon.Text = "未設定";
                }
                // When no icon was set from the settings, the entry assembly's own icon is used;
                // if that also fails the icon stays without one.
                if (notifyIcon.Icon == null)
                {
                    try
                    {
                        notifyIcon.Icon = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
                    }
                    catch (Exception) { }
                }
                notifyIcon.Visible = true;
                // The count starts at 0 and is raised just below for this call, so a new icon
                // begins with one user.
                notifyIcon.Tag = 0;
                _notifyIconDictionary.Add(this.IconID, notifyIcon);
            }
            // The number is copied so the Disposed handler removes the right entry even if IconID
            // changes later.
            int iconID = this.IconID;
            NotifyIcon icon_ = _notifyIconDictionary[iconID];
            icon_.Tag = ((int)icon_.Tag) + 1;
            IKeyListener result;
            try
            {
                NotifyIconListener notifyIconListener = new NotifyIconListener(icon_, this.NotifyIconEventFlag, this.Form, this.NotifyIconEventFormFlag);
                // Each listener's disposal lowers the count; at zero the entry is removed and the
                // icon hidden and disposed, so a later call builds a new one.
                notifyIconListener.Disposed += delegate(object sender_, EventArgs e_)
                {
                    icon_.Tag = ((int)icon_.Tag) - 1;
                    if ((int)icon_.Tag <= 0)
                    {
                        _notifyIconDictionary.Remove(iconID);
                        icon_.Visible = false;
                        icon_.Dispose();
                    }
                };
                result = notifyIconListener;
            }
            catch (Exception)
            {
                // If the listener can't be built, the increment is undone the same way and a newly
                // created icon is torn down before rethrowing.
                icon_.Tag = ((int)icon_.Tag) - 1;
                if ((int)icon_.Tag <= 0)
                {
                    _notifyIconDictionary.Remove(iconID);
                    icon_.Visible = false;
                    icon_.Dispose();
                }
                throw;
            }
            return result;
        }

        #region 設定
        #region Type:CustomizableNotifyIconSetting
        /// <summary>
        /// One entry of the settings list: a display name used as the tray tooltip and a path whose
        /// associated icon is shown. Setters raise PropertyChanged only when the value actually
        /// changes.
        /// </summary>
        public class CustomizableNotifyIconSetting : ICloneable, INotifyPropertyChanged
        {

            private string _iconName;
            public string IconName
            {
                get { return this._iconName; }
                set
                {
                    if (this._iconName != value)
                    {
                        this._iconName = value;
                        this.OnPropertyChanged("IconName");
                    }
                }
            }

            private string _iconPath;
            public string IconPath
            {
                get { return this._iconPath; }
                set
                {
                    if (this._iconPath != value)
                    {
                        this._iconPath = value;
                        this.OnPropertyChanged("IconPath");
                    }
                }
            }

            public override string ToString()
            {
                // Returns the display name, which may be null when none is set.
                return this.IconName;
            }
            #region ICloneable メンバ
            public object Clone()
            {
                // Copies only the two strings into a new object; subscribers to PropertyChanged
                // are not carried over.
                return new CustomizableNotifyIconSetting() { IconName = this.IconName, IconPath = this.IconPath };
            }
            #endregion

            #region INotifyPropertyChanged メンバ
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;
            private void OnPropertyChanged(string name)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(name));
                }
            }
            #endregion
        }
        #endregion
        public static List<CustomizableNotifyIconSetting> LoadNotifyIconSetting()
        {
            // The file is read from the application's startup folder.
            return SettingSerializer.Load<List<CustomizableNotifyIconSetting>>(Application.StartupPath + "\\CustomizableNotifyIconSetting.xml");
        }
        public static void SaveNotifyIconSetting()
        {
            try
            {
                // Writes the cached list, loading it first if it hasn't been read yet; a
                // SettingSerializerException is swallowed, so a failed save goes unreported.
                SettingSerializer.Save<List<CustomizableNotifyIconSetting>>(Application.StartupPath + "\\CustomizableNotifyIconSetting.xml", NotifyIconSettings);
            }
            catch (SettingSerializerException) { }

        }
        #endregion
    }
}
