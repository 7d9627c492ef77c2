/*
 * Stages of a scheduler timer, numbered 0 to 5 from no timer through disposed.
 */
namespace DorteRa.Core
{
	/// <summary>
	/// <see cref="SuspendableScheduler"/>のタイマーの段階です。順に進むので、並びを変えてはいけません
	/// </summary>
	public enum TimerState : int
	{
		NonTimer = 0,
		ResumeSuspendTimer = 1,
		PreStartTimer = 2,
		StartTimer = 3,
		CompleteTimer = 4,
		Disposed = 5,
	}
}
