/*
 * Drives the banner and rewarded video ads for the scene. Start initializes the ad plugin once and
 * wires its rewarded-video callbacks, then shows the banner through SendMessage to components on
 * the same object. A rewarded video runs as a chain: ShowAdMoviewButton requests a load and shows
 * the loading objects, the loaded callback plays it, and the close or failed-load callback hides
 * the loading objects and closes the window through the object tagged Setting.
 */
using UnityEngine;
using System.Collections;

public class ADController : MonoBehaviour {
	private bool ShowAdFlg;
	private bool HideAdFlg;
	private bool PopFlg;
	private bool escapeButton;
	private int maxAdAccoiunt;

	public AdMobBanner banner;
	void Start ()
	{
		// Handlers are attached only when the plugin is not yet initialized, so an instance
		// created after that registers none of its own.
		if(!GoogleMobileAd.IsInited){
			//初期化
			GoogleMobileAd.Init();
			//動画広告の読み込み完了
			GoogleMobileAd.OnRewardedVideoLoaded += AdLoadOKFlg;
			//報酬の付与
			GoogleMobileAd.OnRewarded += GetAdReword;
			//広告表示の終了
			GoogleMobileAd.OnRewardedVideoAdClosed += AdMoviewClose;
			//広告がロードできなかった
			GoogleMobileAd.OnRewardedVideoAdFailedToLoad += AdMovieLoadDeald;
		}
		maxAdAccoiunt = 5;
		ShowAd();
	}
	
	public void HideAd(){
		gameObject.SendMessage ("HideBanner");
	}

	public void ShowAd(){
		//ここでバナーをバナーだけ表示
		gameObject.SendMessage ("ShowBanner");

	}
	//バナーが非表示になっているかチェックメソッド
	public bool CheckHide(){
		return banner.CheckHide();
	}


	/*広告移動関連*/
	public void StartCheckBannerCorutin(){
		// Stopping by name first keeps a single polling loop running when this is called again
		// while one is active.
		StopCoroutine("CheckShoBanner");
		StartCoroutine("CheckShoBanner");
	}
	public void StopCheckBannerCorutin(){
		StopCoroutine("CheckShoBanner");
	}
	IEnumerator CheckShoBanner(){
		// Polls once a second; after hiding the banner it stops itself, so StartCheckBannerCorutin
		// must be called again to resume watching.
		while(true){
			if(CheckHide()){
				//完全に端まで来てからhide
				HideAd();
				StopCheckBannerCorutin();
			}
			yield return new WaitForSeconds(1);
		}
	}
	public void ShowAdMoviewButton(){
			SettingManerger setting = GameObject.FindWithTag("Setting").GetComponent<SettingManerger>();
			GoogleMobileAd.LoadRewardedVideo();
			setting.youseiWindow.gameObject.SetActive(false);
			setting.adLoadObj[0].SetActive(true);
			setting.adLoadObj[1].SetActive(true);
	}

	private void GetAdReword(string rewardType,int rewardAmount){
		SettingManerger setting = GameObject.FindWithTag("Setting").GetComponent<SettingManerger>();
		setting.youseiWindow.CallGetAdBunas();
	}
	private void AdLoadOKFlg(){
		GoogleMobileAd.ShowRewardedVideo();
	}
	private void AdMoviewClose(){
		SettingManerger setting = GameObject.FindWithTag("Setting").GetComponent<SettingManerger>();
		setting.youseiWindow.AdMovieShowFlg = false;
		setting.gameControoler.CloseYouseiButton();
		setting.adLoadObj[0].SetActive(false);
		setting.adLoadObj[1].SetActive(false);
	}
	//「ロード失敗」通知
	private void AdMovieLoadDeald(int type){
		SettingManerger setting = GameObject.FindWithTag("Setting").GetComponent<SettingManerger>();
		setting.youseiWindow.AdMovieShowFlg = false;
		setting.gameControoler.CloseYouseiButton();
		setting.adLoadObj[0].SetActive(false);
		setting.adLoadObj[1].SetActive(false);
		setting.arratWindow.gameObject.SetActive(true);
		setting.arratWindow.ShowText(2);
	}
}
