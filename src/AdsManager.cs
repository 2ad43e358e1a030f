/*
 * Shows Chartboost interstitials and Unity Ads rewarded videos, and turns a fully watched rewarded
 * video into an unlock. Awake reads the saved ad flag and subscribes to Chartboost events. When
 * the SDK reports it has initialized, an interstitial is cached so that ShowInterstitialChartboost
 * has one ready. UnlockByVideoAds stores the product ID and then shows the video. HandleShowResult
 * calls UnlockSuccess only for a finished view, and UnlockSuccess reads that stored ID.
 * SaveRemoveAds turns interstitials off for this session and later ones.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class AdsManager : MonoSingleton<AdsManager> {

    /// <summary>
    /// UnlockSuccess compares against these strings with ordinal comparison, so callers must pass
    /// exactly these values, with matching case and spelling.
    /// </summary>
    public const string kProductID_Unlock_Boss_3 	= "unlock_boss_3";
    public const string kProductID_Unlock_Boss_4 	= "unlock_boss_4";
    public const string kProductID_Unlock_Boss_5 	= "unlock_boss_5";
    public const string kProductID_Unlock_Boss_6 	= "unlock_boss_6";
    public const string kProductID_Unlock_Boss_7 	= "unlock_boss_7";
    public const string kProductID_Unlock_Boss_8 	= "unlock_boss_8";
    public const string kProductID_Unlock_Dress 	= "unlock_dress";
    public const string kProductID_Unlock_Shirt 	= "unlock_shirt";
    public const string kProductID_Unlock_Pant 		= "unlock_pant";
    public const string kProductID_Unlock_Shoe 		= "unlock_shoe";
    public const string kProductID_Unlock_Hair 		= "unlock_hair";
    public const string kProductID_Unlock_Neck 		= "unlock_neck";
    public const string kProductID_Unlock_Extra 	= "unlock_extra";
    public const string kProductID_Unlock_Background = "unlock_background";
    public const string kProductID_Unlock_Bag 		= "unlock_bag";

    /// <summary>
    /// UnlockSuccess checks none of these six IDs, so passing one to UnlockByVideoAds shows the
    /// video but unlocks nothing.
    /// </summary>
    public const string kProductID_Pack_Coin_1 		= "pack_coin_1";
    public const string kProductID_Pack_Coin_2 		= "pack_coin_2";
    public const string kProductID_Pack_Coin_3 		= "pack_coin_3";
    public const string kProductID_Pack_Coin_4 		= "pack_coin_4";
    public const string kProductID_Pack_Coin_5 		= "pack_coin_5";
    public const string kProductID_Unlock_All 		= "unlock_all";

    /// <summary>
    /// A value of 1 allows interstitials and 0 blocks them. It is read from the PlayerPrefs key
    /// isshowads with a default of 1, so a fresh install shows ads.
    /// </summary>
    private int isShowAds;
    /// <summary>
    /// UnlockByVideoAds writes this and UnlockSuccess reads it. Nothing clears it after an unlock,
    /// so it keeps the last requested ID until the next UnlockByVideoAds call.
    /// </summary>
    private string productIDToUnlock = string.Empty;

	// Use this for initialization
	void Awake () {
        isShowAds = PlayerPrefs.GetInt("isshowads", 1);

		// Only the initialization event leads to further work (the first cache request); the other
		// two handlers just log.
		Chartboost.didInitialize += didInitialize;
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
	}

    void Start() {}

    private void didInitialize(bool status) {
        Debug.Log ("didInitialize: " + status);
        // This first cache request after SDK startup is what lets the first
        // ShowInterstitialChartboost call find an ad ready.
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

	private void didCacheInterstitial(CBLocation location) {
        Debug.Log("didCacheInterstitial");
    }
    
    private void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
        Debug.Log("didFailToLoadInterstitial , error : " + error);
    }

    /// <summary>
    /// Save is called right away so the choice is written to disk at once rather than at some later
    /// point. Rewarded videos are not affected, because ShowRewardedAd never checks isShowAds.
    /// </summary>
    public void SaveRemoveAds(){
        isShowAds = 0;
        PlayerPrefs.SetInt("isshowads", 0);
        PlayerPrefs.Save();
    }

    public void ShowInterstitialChartboost()
    {
        Debug.Log ("ShowInterstitialChartboost - IsShow: "+isShowAds);
        if(isShowAds == 1){
            // If no interstitial is cached yet, nothing is shown on this call.
            if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
            }
            // A cache request is made whether or not an ad was just shown, so a later call has a
            // chance of finding one ready.
            Chartboost.cacheInterstitial(CBLocation.Default);
        }        
    }

    public void ShowRewardedAd() {
        // If the rewardedVideo placement is not ready, the method returns without showing anything
        // and without any callback. UnlockSuccess then never runs and the caller gets no signal.
        if (Advertisement.IsReady ("rewardedVideo")) {
            // resultCallback sends the playback outcome to HandleShowResult.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show ("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result) {
        // Only Finished grants the unlock. Skipped and Failed only log, and they leave
        // productIDToUnlock unchanged.
        switch (result) {
        case ShowResult.Finished:
            Debug.Log ("The ad was successfully shown.");
            UnlockSuccess();
            break;
        case ShowResult.Skipped:
            Debug.Log ("The ad was skipped before reaching the end.");
            break;
        case ShowResult.Failed:
            Debug.LogError ("The ad failed to be shown.");
            break;
        }
    }

    public void UnlockByVideoAds(string productID){

        // The ID has to be stored before the video starts, because the result callback reads it
        // afterwards.
        productIDToUnlock = productID;
        ShowRewardedAd();
    }

    public void UnlockSuccess(){
        // Fifteen IDs are listed: bosses 3 to 8, dress, extra, hair, neck, pant, shirt, shoe, bag
        // and background. Each one makes the same argument-free call, so UnlockPopup has to know
        // for itself what to unlock. Any other value does nothing, including an empty string or
        // unlock_all.
        if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Boss_3, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Boss_4, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Boss_5, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Boss_6, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Boss_7, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Boss_8, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Dress, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Extra, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Hair, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Neck, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Pant, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Shirt, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Shoe, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Bag, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }else if (string.Equals(productIDToUnlock, AdsManager.kProductID_Unlock_Background, System.StringComparison.Ordinal)){
            UnlockPopup.Instance.OnUnlockBuyIAPSuccess();
        }
    }
}
