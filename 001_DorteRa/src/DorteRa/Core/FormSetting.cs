/*
 * Captures a window's size, position and state, and later applies them to a form. Save takes the
 * restore bounds when the form is maximized or minimized, so the stored size and location are
 * always those of the normal window. It can also record a minimized form as Normal. Load places
 * the form manually, then applies the stored state only when the current process's StartInfo
 * reports a Normal window style.
 */
using System;

namespace DorteRa.Core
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
            // This overload keeps a minimized state as it is.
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
            // While a form is maximized or minimized, RestoreBounds holds its normal bounds; Size
            // and Location would give the maximized or minimized ones instead.
            Size = form.WindowState != System.Windows.Forms.FormWindowState.Normal ?
                form.RestoreBounds.Size : form.Size;
            Location = form.WindowState != System.Windows.Forms.FormWindowState.Normal ?
                form.RestoreBounds.Location : form.Location;
            // With enableMini false, Minimized is saved as Normal, while Maximized and Normal are
            // kept unchanged.
            WindowState = enableMini ? form.WindowState :
                form.WindowState == System.Windows.Forms.FormWindowState.Minimized ?
                System.Windows.Forms.FormWindowState.Normal : form.WindowState;
        }

        public void Load(System.Windows.Forms.Form form)
        {
            Load(form, true);
        }
        /// <summary>
        /// 最小化状態を復元するかどうかです。
        /// </summary>
        public enum WindowStateMode
        {
            /// <summary>最小化は通常の状態で復元します。</summary>
            Normal,
            /// <summary>最小化も復元します。</summary>
            EnableMinimized,
        }
        public void Load(System.Windows.Forms.Form form, WindowStateMode mode)
        {
            Load(form, mode == WindowStateMode.EnableMinimized);
        }
        public void Load(System.Windows.Forms.Form form, bool enableMini)
        {
            if(form == null)
                throw new ArgumentNullException("form");

            // Without Manual, the form's start position setting would override the stored Location
            // when the form is first shown.
            form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            form.Location = Location;
            form.Size = Size;
            if(System.Diagnostics.Process.GetCurrentProcess().StartInfo.WindowStyle == System.Diagnostics.ProcessWindowStyle.Normal)
            {
                if(WindowState == System.Windows.Forms.FormWindowState.Minimized)
                {
                    // A stored Minimized is applied only with enableMini; otherwise the form keeps
                    // its current state rather than being set to Normal.
                    if(enableMini) form.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                }
                else
                {
                    form.WindowState = WindowState;
                }
            }
        }
    }
}
