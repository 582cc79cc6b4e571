/*
 * Estimates the screen rectangle that an AdMob banner covers and tests whether a world point falls
 * inside it. The rectangle is a 320 by 50 dp banner scaled by the X and Y multipliers and placed
 * by the plugin's horizontal and vertical position settings. It is computed in the constructor,
 * again when a multiplier changes, and on UpdateView; it is not refreshed after a screen or banner
 * change until UpdateView is called.
 */
using UnityEngine;

public class StandardBannerHider : IBannerHider
{

		
		private Rect bannerRect;
		private AdMobPlugin admob;
		private float x = 1;
		private float y = 1;
		
		public StandardBannerHider(AdMobPlugin admob) {
			this.admob = admob;
			
			UpdateHorizontalPosition();
			UpdateVerticalPosition();
		}

		public float XMultiplier {
			get { return x; }
			set {
				x = value;
				UpdateHorizontalPosition();
            }
        }
		
		public float YMultiplier {
			get { return y; }
			set {
				y = value;
				UpdateVerticalPosition();
			}
		}
		
		private void UpdateHorizontalPosition() {
			bannerRect.width = ScreenDensity.DpToPx(320f) * XMultiplier;
			switch(admob.horizontalPosition) {
				case AdHorizontalPosition.CENTER_HORIZONTAL:
					bannerRect.x = Screen.width / 2 - bannerRect.width / 2;
					break;
				case AdHorizontalPosition.LEFT:
					bannerRect.x = 0;
					break;
				case AdHorizontalPosition.RIGHT:
					bannerRect.x = Screen.width - bannerRect.width;
					break;
			}
		}
		
		private void UpdateVerticalPosition() {
			bannerRect.height = ScreenDensity.DpToPx(50f) * YMultiplier;
			switch(admob.verticalPosition) {
				case AdVerticalPosition.BOTTOM:
					// Screen y counts up from the bottom edge, as WorldToScreenPoint does, so a
					// bottom banner starts at 0 and a top one ends at Screen.height.
					bannerRect.y = 0;
					break;
				case AdVerticalPosition.CENTER_VERTICAL:
					bannerRect.y = Screen.height / 2 - bannerRect.height / 2;
					break;
				case AdVerticalPosition.TOP:
					bannerRect.y = Screen.height - bannerRect.height;
					break;
			}
		}

		public virtual void UpdateView() {
			UpdateHorizontalPosition();
			UpdateVerticalPosition();
		}

		public virtual bool checkHideBanner(Vector3 pos) {
			pos = Camera.main.WorldToScreenPoint (pos);
			return bannerRect.Contains(pos);
		}
}
