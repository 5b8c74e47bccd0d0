// A plain stand-in of the ad network's manager: no ads are shown here. Each call prints one line that
// names it and its argument; showInterstitial prints when set and keeps its value.
using System;

public static class ADManager {
	static bool interstitial;

	public static bool showInterstitial {
		get { return interstitial; }
		set { interstitial = value; Say("showInterstitial " + value); }
	}

	public static void HideNativeBanner() { Say("HideNativeBanner"); }
	public static void HideBanner() { Say("HideBanner"); }
	public static void ShowBanner(int position) { Say("ShowBanner " + position); }
	public static void ShowNativeBanner_Large(int position) { Say("ShowNativeBanner_Large " + position); }
	public static void Cleared() { Say("Cleared"); }
	public static void Paused() { Say("Paused"); }
	public static void Failed() { Say("Failed"); }
	public static void BackPress() { Say("BackPress"); }

	static void Say(string call) { Console.WriteLine("ad: " + call); }
}
