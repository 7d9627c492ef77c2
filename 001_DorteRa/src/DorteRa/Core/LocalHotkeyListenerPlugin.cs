/*
 * Listener plugin for local hotkeys. CreateKeyListener reads the key and modifiers from Param
 * through base-class helpers and returns a LocalHotkeyListener for them. The class's Guid
 * attribute is the identity that key binds use to find this plugin.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DorteRa.Core
{
    [Guid("B2D8C6A4-2C0F-494e-A191-E36A28E9253C")]
    public class LocalHotkeyListenerPlugin : BaseHotkeyListenerPlugin
    {

        public override string Name
        {
            get { return "ローカルホットキー"; }
        }


        public override string Description
        {
            get { return "ローカルホットキーでのイベントをサポートします"; }
        }

        public override System.Guid Guid
        {
            get { return this.GetType().GUID; }
        }

        public static System.Guid ListenerPluginGuid
        {
            get { return typeof(LocalHotkeyListenerPlugin).GUID; }
        }

        public override IKeyListener CreateKeyListener()
        {
            System.Windows.Forms.Keys keys = Param2Keys(Param);
            // A Param with no key fails here with KeyListenerException, which KeyBind callers
            // catch, so that bind stays unbound.
            if (keys == System.Windows.Forms.Keys.None) throw new KeyListenerException("キーが設定されていません。");
            return new LocalHotkeyListener(Param2ModKeys(Param), keys);
        }
    }
}
