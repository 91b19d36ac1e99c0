// Stand-in for the game's ad service (banner, native and interstitial ads): it shows no ad and
// prints each call, so a person running the menu sees which ad the game asked for.
using System;

public class AdsManager
{
	public static AdsManager Instance = new AdsManager();

	public void showBanner() { Console.WriteLine("ad: banner shown"); }
	public void hideBanner() { Console.WriteLine("ad: banner hidden"); }
	public void showNativeAds(string size) { Console.WriteLine("ad: " + size + " native ad shown"); }
	public void hideLargeNativeAd() { Console.WriteLine("ad: large native ad hidden"); }
	public void QuitAD() { Console.WriteLine("ad: quit ad shown"); }
	public void ShowInterstitail() { Console.WriteLine("ad: interstitial shown"); }
}
