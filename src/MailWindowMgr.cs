/*
 * Loads mail sprites on Awake, releases them on OnDestroy, and fills the scroll view on Start. The
 * back button shows an interstitial ad first when mail was received, the tutorial is over and an
 * ad is ready. Otherwise it calls CloseProc, which rebuilds the main menu and has the main handler
 * destroy this window.
 */
using UnityEngine;

public class MailWindowMgr : MonoBehaviour
{
	MainHandlerMgr mMainHandler = null;
	GameObject mScrollView;

	void  Awake ()
	{
		loadMailSprite ();

		mMainHandler = GameObject.Find ("MainHandler").GetComponent<MainHandlerMgr> ();
		// Set in Awake so that Start can already call LoadData on it.
		mScrollView = MainHandlerMgr.GetTransformInChildren (this.gameObject,"ScrollView").gameObject;
	}

	void OnDestroy ()
	{
		releaseMailSprite ();
	}

	public void onBackButtonClick()
	{
		if (mScrollView.GetComponent<MailScrollViewMgr> ().GetReceivedCount () > 0
			&& GlobalData.getTutorialHandler ().isTutorialEnd () == true
			&& AdHandler.GetInstance ().IsReadyInterstitialAd () == true) {
			showAds ();
		} else {
			CloseProc ();
		}
	}

	public void CloseProc()
	{
		GlobalData.getOptionData ().playEffect (MenuSound.SOUND.SOUND_SELECT);

		if (mMainHandler != null) {
			mMainHandler.makeMainMenu ();
			mMainHandler.setTopMenuType (TopMenuMgr.TYPE_ALL);
			mMainHandler.destroyMailWindow ();
		}
	}

	public void showAds()
	{
		GlobalData.getOptionData ().stopBGM ();

		ProgressManager.makeProgressBar ();

		if (AdHandler.GetInstance ().IsReadyInterstitialAd () == true) {
			AdHandler.GetInstance ().ShowInterstitialAd ((AdHandler.RESULT result) => {
				// Only a CLOSE result resumes BGM and closes the window; the progress bar is
				// removed for any result.
				if (result == AdHandler.RESULT.CLOSE) {
					GlobalData.getOptionData ().playBGM ();
					CloseProc ();					
				}
				ProgressManager.destoryProgressBar ();
			});
		} else {
			// The ad is no longer ready, so this undoes the BGM stop and the progress bar, then
			// closes.
			GlobalData.getOptionData ().playBGM ();
			ProgressManager.destoryProgressBar ();
			CloseProc ();
		}
	}
		
	// Use this for initialization
	void Start ()
	{
		mScrollView.GetComponent<MailScrollViewMgr> ().LoadData ();
	}
	
	void  updateMailScrollData ()
	{
		mScrollView.GetComponent<MailScrollViewMgr> ().LoadData ();
	}

	public void loadMailSprite ()
	{
		SpriteMgr.LoadAssetSprites ();
	}

	public void releaseMailSprite ()
	{
		SpriteMgr.RemoveAssetSprietes ();
	}
}
