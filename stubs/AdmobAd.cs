// Stand-in of the ad service (not the service itself): no ad is fetched or shown; each call prints
// one line.
using System;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() => instance;

	public void LoadInterstitialAd(bool option) => Console.WriteLine("Ad: interstitial loaded (" + option + ")");

	public void ShowInterstitialAd() => Console.WriteLine("Ad: interstitial shown");
}
