// Stand-in for the ad service: says which ad is shown.
using System;

public static class AdService {
	public static void ShowBanner() {
		Console.WriteLine("ad: top banner shown");
	}

	public static void ShowInterstitial() {
		Console.WriteLine("ad: interstitial shown");
	}
}
