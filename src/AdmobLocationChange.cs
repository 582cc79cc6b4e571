/*
 * Whether the AdMob banner may be shown again after a move.
 */
public class AdmobLocationChange {

	public static bool IsAdmobVisible;
}
