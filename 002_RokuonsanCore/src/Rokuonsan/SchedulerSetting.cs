/*
 * Plain holder for the item array that RokuonsanScheduler.Setting produces and consumes.
 */
namespace Rokuonsan {
	public class SchedulerSetting {
		RokuonsanSchedulerItem[] _schedules;
		public RokuonsanSchedulerItem[] Schedules { get { return _schedules; } set { _schedules = value; } }
		}
}
