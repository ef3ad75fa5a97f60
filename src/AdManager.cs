/*
 * Shows interstitial ads from Chartboost with AdMob as the fallback, plus AdMob banners and a
 * Chartboost more-apps page. Other code triggers interstitials through the public
 * On...Interstitial methods or the Advertisement.mActionShowInterAd event, and both routes end in
 * ShowInterstitialAd. After each shown ad, the shared CooldownInterstitial flag is cleared, and a
 * delayed Invoke sets it again, so ShowInterstitialAd shows nothing for cooldown seconds.
 * GameplayEventsCount makes it skip calls until frequency is reached. At startup a coroutine polls
 * separately for a launch interstitial.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class AdManager : MonoBehaviour
{
	internal const string onLaunchTag = "onLaunch";
	internal const string onPlayTag = "onPlay";
	internal const string onPauseTag = "onPause";
	internal const string onExitTag = "onExit";
	internal const string onFallBackTag = "None";

	internal const string onLevelCompleteTag = "onLevelCompleted";
	internal const string onLevelFailedTag = "onLevelFailed";

	int frequency;
	/// <summary>
	/// Seconds that pass before ResetCooldownInterstitial runs after an ad is shown.
	/// </summary>
	int cooldown = 10;

	int GameplayEventsCount;

	bool _PremiumUser;


	bool CooldownInterstitial = true;
	float CrossPromoTimeout = 5f;
	float CrossPromoCheckLoopTime = 0.25f;


	void Awake ()
	{

		// Chartboost is initialised in Awake so that it is ready before Start caches ads and polls
		// for them.
		Chartboost.init ("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", string.Empty, string.Empty, true);
		ChartboostAndroid.setImpressionsUseActivities (true);
	}

	void Start ()
	{
		Chartboost.cacheMoreApps (onFallBackTag);

		ShowStartInterstitial (onLaunchTag);


		AdMob.requestInterstital ("YOUR_ADMOB_INTERSTITIAL_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

	}

	void OnEnable ()
	{
		AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
		Advertisement.mActionShowInterAd += ShowInterstitialAd;
	}


	void OnDisable ()
	{
		AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
		Advertisement.mActionShowInterAd -= ShowInterstitialAd;
	}



	void interstitialDismissingScreenEvent ()
	{
		// After an AdMob interstitial closes, a replacement is requested two seconds later unless
		// one is already loaded.
		StartCoroutine (RequestInterstitial ());
	}

	IEnumerator RequestInterstitial ()
	{
		yield return new WaitForSeconds (2);
		if (!AdMob.isInterstitalReady ())
			AdMob.requestInterstital ("YOUR_ADMOB_INTERSTITIAL_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

	}
	//.::CrossPromotion::.

	public void ShowStartInterstitial (string tag)
	{
		if (_PremiumUser)
			return;
		StartCoroutine (CrossPromoChecker (tag));
	}

	IEnumerator CrossPromoChecker (string tag)
	{
		float totalTime = 0;
		// Polls every CrossPromoCheckLoopTime until CrossPromoTimeout, so 5 / 0.25 gives at most
		// 20 checks, each asking again for the cache; if nothing arrives in time, no launch ad is
		// shown.
		while (totalTime < CrossPromoTimeout) {

			if (Chartboost.hasCachedInterstitial (tag)) {
				Chartboost.showInterstitial (tag);
				Invoke ("ResetCooldownInterstitial", cooldown);
				CooldownInterstitial = false;
				yield break;
			} else {
				Chartboost.cacheInterstitial (tag);
				totalTime += CrossPromoCheckLoopTime;
				yield return new WaitForSeconds (CrossPromoCheckLoopTime);
			}
		}
	}








	void ShowInterstitialAd (string tag)
	{
		// Prefetches for the next call: Chartboost is cached if it has nothing, otherwise an AdMob
		// interstitial is requested if none is loaded.
		if (!Chartboost.hasCachedInterstitial (tag)) {
			Chartboost.cacheInterstitial (tag);
		} else if (!AdMob.isInterstitalReady ())
			AdMob.requestInterstital ("YOUR_ADMOB_INTERSTITIAL_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

		// Calls are counted and ignored until GameplayEventsCount reaches frequency. The counter
		// resets only when an ad is actually shown, so a call with no ad ready tries again on the
		// next one.
		if (GameplayEventsCount < frequency) {
			GameplayEventsCount++;
			return;
		}


		// Chartboost is preferred, and AdMob is shown only when Chartboost has nothing cached; if
		// neither is ready, nothing happens.
		if (CooldownInterstitial) {
			if (Chartboost.hasCachedInterstitial (tag)) {
				Chartboost.showInterstitial (tag);
				Invoke ("ResetCooldownInterstitial", cooldown);
				CooldownInterstitial = false;
				GameplayEventsCount = 0;
			} else if (AdMob.isInterstitalReady ()) {
				AdMob.displayInterstital ();
				Invoke ("ResetCooldownInterstitial", cooldown);
				CooldownInterstitial = false;
				GameplayEventsCount = 0;
			}
		}


	}



	/// <summary>
	/// Invoked by name from both show paths, so renaming this method would stop the cooldown from
	/// ever ending.
	/// </summary>
	void ResetCooldownInterstitial ()
	{
		CooldownInterstitial = true;
	}


	public void ShowBanner ()
	{
		// hideBanner(false) shows the banner; HideBanner passes true to hide it.
		AdMob.hideBanner (false);
	}


	public void HideBanner ()
	{
		AdMob.hideBanner (true);
	}


	public void ShowMoreApps ()
	{
		// If the page is not cached yet, this call only starts caching, so a later call is needed
		// to show it.
		if (Chartboost.hasCachedMoreApps (onFallBackTag))
			Chartboost.showMoreApps (onFallBackTag);
		else
			Chartboost.cacheMoreApps (onFallBackTag);
	}





	public void OnPlayInterstitial ()
	{
		ShowInterstitialAd (onPlayTag);
	}

	public void OnExitInterstitial ()
	{
		ShowInterstitialAd (onExitTag);
	}


	public void OnPauseInterstitial ()
	{
		ShowInterstitialAd (onPauseTag);
	}

	public void OnLevelCompleteInterstitial ()
	{
		ShowInterstitialAd (onLevelCompleteTag);
	}

	public void OnLevelFailedInterstitial ()
	{
		ShowInterstitialAd (onLevelFailedTag);
	}
}
