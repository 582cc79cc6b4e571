/*
 * Converts density-independent sizes to pixels against a 160 dpi baseline. Android reads
 * DisplayMetricsAndroid, Windows platforms assume 160, and the rest use Screen.dpi.
 */
using UnityEngine;

public class ScreenDensity
{
	private const float DEFAULT_DPI = 160.0f;


	public static float DensityDpi {
		get {
			float dpi = Screen.dpi;
			
			switch (Application.platform)
			{
			case RuntimePlatform.Android:
				dpi = DisplayMetricsAndroid.DensityDPI;
				break;
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsWebPlayer:
			case RuntimePlatform.WindowsEditor:
				dpi = DEFAULT_DPI;
				break;
			}
			return dpi;
		}
	}

	public static int DpToPx (float dp)
	{	
		// At 320 dpi, 10 dp gives 10*2+0.5 = 20.5, which truncates to 20.
		return (int) (dp * (DensityDpi / DEFAULT_DPI) + 0.5f);
	}
}
