/*
 * The contract for a tuner plugin: its title, description and Guid, a persisted setting string, a
 * tuner factory and a settings dialog.
 */
using System;

namespace RokuonsanCore
{
    public interface ITunerPlugin
    {
        string Title{get;}
        string Description{get;}
        Guid PluginGuid{get;}
        string SettingText{get;set;}
        ITuner CreateTuner();
        System.Windows.Forms.DialogResult SettingTuner(System.Windows.Forms.IWin32Window dialogOwner);
    }
}
