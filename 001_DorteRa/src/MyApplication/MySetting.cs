using System;
using System.Xml.Serialization;
using System.IO;

namespace MyApplication
{
    public class FormSetting
    {
        public System.Drawing.Size Size { get; set; }
        public System.Drawing.Point Location { get; set; }
        public System.Windows.Forms.FormWindowState WindowState { get; set; }

        public FormSetting() { }
        public FormSetting(System.Drawing.Size size, System.Drawing.Point location)
        {
            Size = size;
            Location = location;
            WindowState = System.Windows.Forms.FormWindowState.Normal;
        }
        public FormSetting(System.Drawing.Size size, System.Drawing.Point location, 
            System.Windows.Forms.FormWindowState windowState)
        {
            Size = size;
            Location = location;
            WindowState = windowState;
        }
        public FormSetting(System.Windows.Forms.Form form)
        {
            Save(form, true);
        }
        public FormSetting(System.Windows.Forms.Form form, bool enableMini)
        {
            Save(form, enableMini);
        }
        private void Save(System.Windows.Forms.Form form, bool enableMini)
        {
            if(form == null)
                throw new ArgumentNullException("form");
            // When maximized or minimized, the normal-state bounds are stored so restoring does
            // not keep the maximized size.
            Size = form.WindowState != System.Windows.Forms.FormWindowState.Normal ?
                form.RestoreBounds.Size : form.Size;
            Location = form.WindowState != System.Windows.Forms.FormWindowState.Normal ?
                form.RestoreBounds.Location : form.Location;
            // With enableMini false, a minimized window is saved as Normal so the next start opens
            // visible.
            WindowState = enableMini ? form.WindowState :
                form.WindowState == System.Windows.Forms.FormWindowState.Minimized ?
                System.Windows.Forms.FormWindowState.Normal : form.WindowState;
        }

        public void Load(System.Windows.Forms.Form form)
        {
            Load(form, true);
        }
        public void Load(System.Windows.Forms.Form form, bool enableMini)
        {
            if(form == null)
                throw new ArgumentNullException("form");

            // StartPosition must be Manual, or the form ignores the location that is assigned.
            form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            form.Location = Location;
            form.Size = Size;
            // The stored window state is applied only when the process was started with a normal
            // window style.
            if(System.Diagnostics.Process.GetCurrentProcess().StartInfo.WindowStyle == System.Diagnostics.ProcessWindowStyle.Normal)
            {
                if(WindowState == System.Windows.Forms.FormWindowState.Minimized)
                {
                    if(enableMini) form.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                }
                else
                {
                    form.WindowState = WindowState;
                }
            }
        }
    }
    /// <summary>
    /// 設定を操作するクラス
    /// Tの実体クラスがTypeで取得出来、空のconstractorを持つことを要求する。
    /// また、プロパティにget, setが両方ある場合のみXmlに保存する
    /// </summary>
    /// <typeparam name="T">Tの実体クラスがTypeで取得出来、空のconstractorを持つ必要がある</typeparam>
    public class MySetting<T> where T : class,new()
    {
        public static readonly string SettingsDirectory = System.Windows.Forms.Application.StartupPath;
        /// <summary>
        /// One file per settings type, named after T beside the executable, such as
        /// AppSettings.xml.
        /// </summary>
        public static readonly string SettingsFilePath = SettingsDirectory + @"\" + typeof(T).Name + ".xml";
        /// <summary>
        /// 設定を保存
        /// </summary>
        public static void Save(T t)
        {
            Save(t, SettingsFilePath);
        }

        /// <summary>
        /// 設定を保存
        /// </summary>
        public static void Save(T t, string path)
        {
            if(t == null) throw new ArgumentNullException("t");

            // Writes to a temporary "_" file first, so a failed write leaves the previous settings
            // file untouched.
            string tempPath = path + "_";
            try
            {
                // Uses the runtime type, so subclasses of T keep their own properties.
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(t.GetType());
                
                using(FileStream fs = new FileStream(tempPath, FileMode.Create))
                {
                    serializer.Serialize(fs, t);
                }
            }
            catch(IOException err)
            {
                if(File.Exists(tempPath)) File.Delete(tempPath);
                throw new MySettingException("保存に失敗しました｡", err);
            }
            // File.Move fails if the target exists, so the old file is deleted first.
            if(File.Exists(path))
                File.Delete(path);
            File.Move(tempPath, path);
        }

        /// <summary>
        /// 設定の読込
        /// </summary>
        public static T Load()
        {
            return Load(SettingsFilePath);
        }

        /// <summary>
        /// 設定の読込
        /// </summary>
        public static T Load(string path)
        {
            T t = default(T);
            try
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));

                using(FileStream fs = new FileStream(path, FileMode.Open))
                {
                    t = serializer.Deserialize(fs) as T;
                }
            }
            catch(IOException)
            {
            }
            // A missing or unreadable file yields fresh defaults instead of an error.
            if(t != null) return t;
            return new T();
        }
    }
}
