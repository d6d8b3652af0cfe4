// Stand-in for the ad plug-in: a service not rebuilt here; loads succeed and videos pay, answered on a later frame.
using System;
using UnityEngine;

public static class GoogleMobileAd {
	public static event Action OnRewardedVideoLoaded;
	public static event Action<string, int> OnRewarded;
	public static event Action OnRewardedVideoAdClosed;
	public static event Action<int> OnRewardedVideoAdFailedToLoad;

	// テスト用: 次の読み込みを一度だけ失敗させる
	public static bool FailNextLoad;

	public static bool IsInited { get; private set; }
	public static bool IsInterstitialReady { get; private set; }

	public static void Init ()
	{
		IsInited = true;
	}

	// 返事は次のフレームで (呼び出しの中では返さない)
	public static void LoadRewardedVideo ()
	{
		bool fail = FailNextLoad;
		FailNextLoad = false;
		Host.Later (() => {
			if (fail) {
				if (OnRewardedVideoAdFailedToLoad != null) OnRewardedVideoAdFailedToLoad (0);
			} else {
				if (OnRewardedVideoLoaded != null) OnRewardedVideoLoaded ();
			}
		});
	}

	// 動画を見終えたことにして報酬を渡し、閉じる
	public static void ShowRewardedVideo ()
	{
		Console.WriteLine ("ad: a rewarded video plays");
		Host.Later (() => {
			if (OnRewarded != null) OnRewarded ("reward", 1);
			if (OnRewardedVideoAdClosed != null) OnRewardedVideoAdClosed ();
		});
	}

	public static void LoadInterstitialAd ()
	{
		Host.Later (() => IsInterstitialReady = true);
	}

	// 読み込み済みのときだけ表示される
	public static void ShowInterstitialAd ()
	{
		if (!IsInterstitialReady) return;
		Console.WriteLine ("ad: an interstitial ad shows");
		IsInterstitialReady = false;
	}

	// ホストのリセット用: イベントと状態を消す
	public static void Reset ()
	{
		OnRewardedVideoLoaded = null;
		OnRewarded = null;
		OnRewardedVideoAdClosed = null;
		OnRewardedVideoAdFailedToLoad = null;
		FailNextLoad = false;
		IsInited = false;
		IsInterstitialReady = false;
	}
}

// バナー: ADController から SendMessage で呼ばれる (同じオブジェクトに置く)
public class AdMobBanner : MonoBehaviour {
	/// <summary>
	/// This body is empty in this stub, so no banner appears, unlike the plug-in, which shows a
	/// banner ad.
	/// </summary>
	public void ShowBanner ()
	{
	}

	public void HideBanner ()
	{
	}

	// バナーが端まで動き終えたか: ここでは常に終えている
	public bool CheckHide ()
	{
		return true;
	}
}
