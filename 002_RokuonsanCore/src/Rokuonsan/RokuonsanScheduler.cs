/*
 * Turns the scheduler's items into a SchedulerSetting snapshot, and appends a setting's schedules
 * back into the item list.
 */
using System.Collections.Generic;
using DorteRa.Core;

namespace Rokuonsan {
	public class RokuonsanScheduler : Scheduler_Length<RokuonsanSchedulerItem> {
		public SchedulerSetting Setting {
			get {
				var result = new SchedulerSetting();
				var schedules = new List<RokuonsanSchedulerItem>();
				foreach (var item in Items) {
					schedules.Add(item);
					}
				result.Schedules = schedules.ToArray();
				return result;
				}
			// Appends each schedule to Items without clearing it first, so setting twice keeps
			// both sets; a null setting or a null Schedules array adds nothing.
			set {
				if (value != null) {
					if (value.Schedules != null) {
						var schedules = value.Schedules;
						for (int i = 0; i < schedules.Length; i++) {
							var schedule = schedules[i];
							Items.Add(schedule);
							}
						}
					}
				}
			}
		}
}
