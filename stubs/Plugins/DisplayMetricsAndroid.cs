/*
 * Stand-in for the Android display-metrics plugin: the device's density, read from Screen.dpi.
 */
using UnityEngine;

public class DisplayMetricsAndroid
{
	public static int DensityDPI {
		get { return (int)Screen.dpi; }
	}
}
