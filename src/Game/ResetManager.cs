/*
 * Keeps one shared registry of IResetable objects, each held once, and Reset calls Reset on every
 * one in set order; GetInstance creates the registry on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
	public class ResetManager
	{
		private static volatile ResetManager resetMgr;
		private HashSet<IResetable> resetters = new HashSet<IResetable>();
		private ResetManager() {}
		
		private static object mutex = new object();
		
		public void AddRestable(IResetable reset) {
			resetters.Add (reset);
		}

		public void RemoveResetable(IResetable reset) {
			resetters.Remove(reset);
		}

		public void Clear() {
			resetters.Clear ();
		}

		public void Reset() {
			foreach (IResetable res in resetters) {
				res.Reset();
			}
		}
		
		public static ResetManager GetInstance() {
			if (resetMgr == null) {
				lock (mutex) {
                    // The second check inside the lock stops a thread that waited for the lock
                    // from creating another instance.
                    if (resetMgr == null) {
                        resetMgr = new ResetManager();
                    }
				}
			}
			return resetMgr;
		}

	}
}
