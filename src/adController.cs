/*
 * Coordinates ads: starts the Heyzap SDK, rations Heyzap interstitials with a cooldown flag,
 * tracks incentivized video availability to toggle the GUI video button, and routes reward videos
 * through the Android bridge with callbacks. Interstitials show only while timeCheck is true and
 * the no-ads item is off; timeCheck is cleared and re-armed by Invoke after a delay, first
 * startGameDelayTime after Start and ad2adDelayTime after each interstitial. The double-mass,
 * double-XP and coin flows go through ShowVideoAd, which stores the caller's lambda and gives the
 * bridge this GameObject's name and OnWatchVideoSuccess so completion can be reported back.
 */
using UnityEngine;
using System;
using Heyzap;
using System.Xml.Serialization;

public class adController : MonoBehaviour
{
    [HideInInspector]
    public static adController current;

    private int gameStartCounter;

    [HideInInspector]
    public bool timeCheck = false;

    //IncentivizedAd
    [HideInInspector]
	public bool timeCheckForIncentivized = true;
	/// <summary>
	/// Assigned in Start, later than current in Awake, so code reading it during other objects'
	/// Awake can still find it null.
	/// </summary>
	public static adController _Instance;

	private Action adSuccess;
	public Action<bool> watchVideoSuccess;


    /// <summary>
    /// These delays are seconds, since they are passed to Invoke.
    /// </summary>
    int startGameDelayTime = 50;
    int ad2adDelayTime = 115;      //üç reklam arasındaki süre
    int afterIncentivizedDelay = 115;   //Yarım dolunca tekrar yayınlanma süresi
    int afterIncentivizedDelayForIncentivized = 115;   //Beklemeden izletince reklam yayınlanma süresi

    [HideInInspector]
	public bool showAds = true;

	void Awake ()
	{
		current = this;


    }

    void  Start ()
	{
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		_Instance = this;

		//로비에서의 3초 광고 방지용
		timeCheckStart (startGameDelayTime);


		// Heyzap reports incentivized events as state strings; completion also runs the success
		// handler, while incomplete and available only re-enable the video button.
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag)
		{
			if ( adState.Equals("incentivized_result_complete"))
			{ 
				onIncentivizedAdSuccess();
                GameManager.instance.guiManager.SetVideoButton(true);
            }
			if (adState.Equals ("incentivized_result_incomplete"))
			{
                GameManager.instance.guiManager.SetVideoButton(true);
            }

			if(adState.Equals("available")){
                GameManager.instance.guiManager.SetVideoButton(true);
            }
			// Inspect adState and adTag for more specifics on what happened.
		};
		// 再次调用SetDisplayListener重置状态
		timeCheckForIncentivized = true;
		HZIncentivizedAd.SetDisplayListener(listener);
		fetchIncentivizedAd();

    }

	//other advertisement on game start

	public void onGameStart ()
	{
		
	}

	public void timeCheckStart (int delayTime)
	{
		timeCheck = false;
		// Cancelling first keeps a single pending activation, so a new call restarts the countdown
		// instead of letting an older one set timeCheck early.
		CancelInvoke ("timeCheckActivate");
		Invoke ("timeCheckActivate", delayTime);
	}

	//IncentivizedAd
	public void timeCheckStartForIncentivized (int delayTime)
	{
		timeCheckForIncentivized = true;       
	}

	private void timeCheckActivate ()
	{
		timeCheck = true;
	}
	//IncentivizedAd
	private void timeCheckActivateForIncentivized(){
		timeCheckForIncentivized = true;
	}
	public void showAd ()
	{
		if (timeCheck && !Items.IsNoAds) {
			HZInterstitialAd.Show();
			// Re-arms the cooldown, so the next interstitial can appear only ad2adDelayTime (115
			// s) later.
			timeCheckStart (ad2adDelayTime);
		}
	}

	//IncentivizedAd
	public void fetchIncentivizedAd(){
		// Fetches only when nothing is already cached.
		if(!HZIncentivizedAd.IsAvailable())
			HZIncentivizedAd.Fetch();
	}
	public bool isIncentivizedAvailable(){
		return HZIncentivizedAd.IsAvailable ();
	}
	public void ShowIncentivizedAd(){
		AnalyticLogManager.VideoRequestTotal ();

		// With no video available the request is still counted in analytics, but nothing else
		// happens.
		if( HZIncentivizedAd.IsAvailable())
		{
			// The button stays disabled while the video plays; the listener re-enables it
			// afterwards.
			GameManager.instance.guiManager.SetVideoButton(false);
			HZIncentivizedAd.Show ();

		}
	}
	public void onIncentivizedAdSuccess(){
		Debug.Log ("lordetec--AdController--视频观看成功");
		// A completed incentivized video also holds back the next interstitial by
		// afterIncentivizedDelay seconds.
		timeCheckStart(afterIncentivizedDelay);
		afterIncentivizedDelayForIncentivized *= 2;

        //call back invoke
        if (adSuccess != null)
        {
            adSuccess();
            // Cleared after running so the callback fires once per completed video.
            adSuccess = null;
        }

        // 重置显示
        if (isIncentivizedAvailable()) {
			GameManager.instance.guiManager.SetVideoButton (true);
		} else {
			GameManager.instance.guiManager.SetVideoButton (false);
		}	

	}

	public void ShowIncentivizedAdForDoubleMass ()
    {
        Debug.Log("lordetec--AdController--ShowIncentivizedAdForDoubleMass");
        // Restarts the game with the double-mass flag only when the video reports finished.
        ShowVideoAd(isFinish =>{
            if (isFinish)
            {
                GameManager.instance.StartGame(true);
            }
        });
        
	}
	public void ShowIncentivizedAdForDoubleXP ()
    {
        Debug.Log("lordetec--AdController--ShowIncentivizedAdForDoubleXP");
        ShowVideoAd(isFinish => {
            if (isFinish)
            {
                XpManager.instance.CalculateXPlevel(true);
            }
        });
        
	}
	public void ShowIncentivizedAdForCoin ()
    {//金币翻倍
        Debug.Log("lordetec--AdController--ShowIncentivizedAdForCoin");      
        ShowVideoAd(isFinish => {
            if (isFinish)
            {
                GameManager.instance.guiManager.AfterEarnCoinWithVideo();
            }
            
        });
       
	}

	public void TestHeyzap(){  
		Debug.Log ("test heyzap");
		HeyzapAds.ShowMediationTestSuite();

	}

    /// <summary>
    /// 播放广告
    /// </summary>
    /// <param name="callback"></param>
    public void ShowVideoAd(Action<bool> callback)
    {
        using AndroidJavaClass ad = new AndroidJavaClass("org.roid.sharp.ILBridge");
        // Registers this GameObject's name and method name with the bridge before the video is
        // requested.
        ad.CallStatic("setVideoCompleteCallback", gameObject.name, "OnWatchVideoSuccess", "rewardId");
        MyAdvertisementManager.OnShowVideoAds();
        // Each call replaces the stored callback, so only the most recent reward request receives
        // the completion.
        watchVideoSuccess = callback;
    }

    void OnWatchVideoSuccess()
    {
        // This method only passes true, so the false branches of the reward lambdas are not
        // reached through it.
        if (watchVideoSuccess != null)
        {
            Debug.Log("lordetec--视频观看成功");
            watchVideoSuccess(true);
        }
    }
}
