using System;
using System.Threading;

namespace RokuonsanCore
{
	public enum RokuonsanPlayMode
	{
		DefaultPlay,
		External,
		RecordingPlay,
	}
	/// <summary>
	/// Timer is a mask covering all three timer bits, for testing any active timer.
	/// </summary>
	[System.Flags]
	public enum RokuonsanModelStateType
	{
		Standby = 0,
		Preview = 1,
		Recording = 2,
		SuspendTimer = 4,
		StartTimer = 8,
		StopTimer = 16,
		Timer = SuspendTimer | StartTimer | StopTimer,
	}
}
