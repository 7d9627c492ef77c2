/*
 * An interface that looks up a channel's settings by tuner mode and number, and raises Update.
 */
using System;

namespace RokuonsanCore
{
    public interface IChannelNameSpace
    {
        RokuonsanChannel GetChannelSetting(TunerModeType mode, int channel);
        event EventHandler Update;
    }
}
