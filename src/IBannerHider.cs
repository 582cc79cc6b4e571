/*
 * Contract for hiding a banner based on a position and refreshing its view, with two scale
 * factors.
 */
using UnityEngine;

public interface IBannerHider
{
	float XMultiplier {
		get;
		set;
	}
	
	float YMultiplier {
		get;
		set;
	}
	
	bool checkHideBanner(Vector3 pos);
	void UpdateView();
}
