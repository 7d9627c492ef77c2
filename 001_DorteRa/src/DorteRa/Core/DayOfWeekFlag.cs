using System;


namespace DorteRa.Core
{
	/// <summary>ビット演算対応<see cref="DayOfWeek"/>。</summary>
	[Flags]
	public enum DayOfWeekFlag : byte
	{
		/// <summary>なし。</summary>
		Non,
		/// <summary>日曜日。</summary>
		Sunday = 1,
		/// <summary>月曜日。</summary>
		Monday = 2,
		/// <summary>火曜日。</summary>
		Tuesday = 4,
		/// <summary>水曜日。</summary>
		Wednesday = 8,
		/// <summary>木曜日。</summary>
		Thursday = 16,
		/// <summary>金曜日。</summary>
		Friday = 32,
		/// <summary>土曜日。</summary>
		Saturday = 64,
	}
}
