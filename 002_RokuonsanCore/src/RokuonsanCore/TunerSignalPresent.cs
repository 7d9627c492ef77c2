/*
 * Internal enum of tuner signal states: no signal, locked with unknown level, or signal present.
 */
using System;

namespace RokuonsanCore
{ 
    [Flags]
    internal enum TunerSignalPresent
    {
        /// <summary>シグナルなし</summary>
        NoSignal = 0,
        /// <summary>ロックしているが信号レベルが不明</summary>
        HasNoSignalStrength = -1,
        /// <summary>シグナル有り</summary>
        SignalPresent = 1,
    }
}
