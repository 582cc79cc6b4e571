/*
 * Averages the frame rate over intervals of updateInterval seconds; Update must be called once per
 * frame.
 */
using UnityEngine;

class FpsCounter {

			public float updateInterval = 0.5F;
			
			private float accum = 0; // FPS accumulated over the interval
			private int frames = 0; // Frames drawn over the interval
			private float timeleft; // Left time for current interval
			private float lastFps;

			public float FPS {
				get {
					return lastFps;
				}
			}

			public void Update()
		{
			timeleft -= Time.deltaTime;
			// Time scale over scaled frame time gives the unscaled rate: at time scale 0.5, a
			// deltaTime of 0.01 adds 50.
			accum += Time.timeScale/Time.deltaTime;
			++frames;
			
			// Interval ended - store the result and start new interval
			if( timeleft <= 0.0 )
			{
				float fps = accum/frames;
				lastFps = fps;
				
				timeleft = updateInterval;
				accum = 0.0F;
				frames = 0;
			}
		}
}
