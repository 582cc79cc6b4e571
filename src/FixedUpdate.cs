/*
 * Queues callbacks to run once on the next Update call. Update runs a copy of the queue, so a
 * callback queued meanwhile waits for the following call. Each callback is removed after it runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game {
		public class FixedUpdate : IFixedUpdate {
			private List<RunDelegate> delegates = new List<RunDelegate>();
			
			public virtual void ExecuteOnFixedUpdate (RunDelegate function)
			{
				delegates.Add(function);
			}
			
			public virtual void Update() {
				List<RunDelegate> toRun = new List<RunDelegate>(delegates);
				toRun.ForEach(delegate(RunDelegate run) {
					run();
					delegates.Remove(run);
				});
			}
		}
}
