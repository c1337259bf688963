// Stand-in for the ad service: no ad is ever ready, and showing one answers Answer (FAIL unless a test sets another).
using System;

public class AdHandler
{
	public enum RESULT
	{
		SUCCESS,
		SKIP,
		CLOSE,
		FAIL,
	}

	public static RESULT Answer = RESULT.FAIL;
	public static bool BannerShown;

	private static AdHandler sInstance = new AdHandler();

	public static AdHandler GetInstance() { return sInstance; }
	public bool IsReadyInterstitialAd() { return false; }
	public bool IsReadyRewaredAd() { return false; }
	public void showBanner() { BannerShown = true; }
	public void hideBanner() { BannerShown = false; }
	public void ShowInterstitialAd(Action<AdHandler.RESULT> callback) { callback(Answer); }
	public void showRewardVideo(Action<AdHandler.RESULT> callback) { callback(Answer); }
}
