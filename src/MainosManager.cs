using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The game's ads, kept alive across scenes as a single instance: a banner, the interstitial of
/// the commercial break and the rewarded video whose reward revives the wrecked car
/// (ButtonRewardedVideo). The interstitial and the video are asked for at start and again after
/// each one closes, so the next break or game over has one ready.
/// </summary>
public class MainosManager : MonoBehaviour {

	public static MainosManager Instance = null;

	// The ad units, set on the scene object.
	public string bannerUnit;
	public string interstitialUnit;
	public string rewardedUnit;

	BannerView banner;
	InterstitialAd interstitial;
	RewardBasedVideoAd rewardBasedVideo;
	int interstitialsShown;
	int videosRewarded;

	void Awake () {
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	void Start () {
		if (Instance != this) {
			return;
		}
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += VideoRewarded;
		rewardBasedVideo.OnAdClosed += VideoClosed;
		RequestInterstitial();
		RequestRewardBasedVideo();
	}

	AdRequest NewRequest () {
		return new AdRequest.Builder().Build();
	}

	public void RequestBanner () {
		DestroyBanner();
		banner = new BannerView(bannerUnit, AdSize.SmartBanner, AdPosition.Bottom);
		banner.LoadAd(NewRequest());
		MyDebug.Log("Banner shown");
	}

	public void DestroyBanner () {
		if (banner != null) {
			banner.Destroy();
			banner = null;
		}
	}

	public void RequestInterstitial () {
		DestroyInterstitial();
		interstitial = new InterstitialAd(interstitialUnit);
		interstitial.OnAdClosed += (sender, args) => RequestInterstitial();
		interstitial.LoadAd(NewRequest());
	}

	// An interstitial not loaded (never asked for, or destroyed) is not shown.
	public void ShowInterstitial () {
		if (interstitial == null || !interstitial.IsLoaded()) {
			MyDebug.Log("Interstitial not ready");
			return;
		}
		interstitialsShown++;
		MyDebug.Log("Interstitial shown");
		interstitial.Show();
	}

	public void DestroyInterstitial () {
		if (interstitial != null) {
			interstitial.Destroy();
			interstitial = null;
		}
	}

	// MainosDebug's label of the show button: the interstitial's state and how many were shown.
	public string strInterstitialStatus () {
		return "Show Interstitial\n" + (interstitial != null && interstitial.IsLoaded() ? "ready" : "not loaded") + ", shown " + interstitialsShown;
	}

	public void RequestRewardBasedVideo () {
		rewardBasedVideo.LoadAd(NewRequest(), rewardedUnit);
	}

	public bool isVideoReady () {
		return rewardBasedVideo != null && rewardBasedVideo.IsLoaded();
	}

	public void ShowRewardBasedVideo () {
		if (!isVideoReady()) {
			MyDebug.Log("Rewarded video not ready");
			return;
		}
		rewardBasedVideo.Show();
	}

	public string strRewardedStatus () {
		return "Show Rewarded Video\n" + (isVideoReady() ? "ready" : "not ready") + ", rewarded " + videosRewarded;
	}

	// The video was watched to its end: the wrecked car comes back.
	void VideoRewarded (object sender, Reward reward) {
		videosRewarded++;
		MyDebug.Log("Rewarded video watched: " + reward.Type);
		if (GameManager.Instance != null) {
			GameManager.Instance.Revive();
		}
	}

	void VideoClosed (object sender, System.EventArgs args) {
		RequestRewardBasedVideo();
	}
}
