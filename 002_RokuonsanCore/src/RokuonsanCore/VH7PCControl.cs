/*
 * Declares the tuner bands as flags, so modes can combine, and the cable or antenna input type.
 */
using System;


namespace RokuonsanCore
{
	[Flags]
	public enum TunerModeType
	{
		Non = 0,
		TV = 1,
		FM = 2,
		AM = 4,
		SW = 8,
		ORIGINAL = 16,
	}
	public enum EnumTunerInputType : uint
	{
		Cable = 0,
		Antenna = 1,
	}
}
