/*
 * Static wrappers that forward ad requests from Unity to a Java bridge class on Android through
 * AndroidJavaClass static calls. Each method logs, opens the bridge class in a using declaration
 * so its Java reference is released when the method returns, and calls one named static Java
 * method. The native, full-screen video and interstitial video methods first roll a random number
 * and call through only when it falls below their indexborder argument, so indexborder works as a
 * chance out of ten.
 */
using UnityEngine;
public class MyAdvertisementManager
{
    public static bool isFirstInGame = true;
    //弹出插屏广告

    /// <summary>
    ///弹出插屏广告
    /// </summary>
    public static void OnShowInnerAds(int indexborder)
    {
        Debug.Log("lordetec--弹出插屏广告："+indexborder);
        using AndroidJavaClass ad = new AndroidJavaClass("org.roid.sharp.ILBridge");
        ad.CallStatic("mediaLoadInter");
    }
    /// <summary>
    /// 弹出顶部Banner
    /// </summary>
    public static void OnShowBannerAds(bool istop)
    {
        Debug.Log("lordetec--弹出Banner广告："+istop);
        using AndroidJavaClass ad = new AndroidJavaClass("org.roid.sharp.ILBridge");
        // The boolean is passed through to the Java method as its single argument.
        ad.CallStatic("mediaLoadBanner",istop);
    }
    /// <summary>
    /// 弹出原生广告
    /// </summary>
    public static void OnShowNativeAds( int indexborder)
    {
        Debug.Log("lordetec--弹出原生广告："+indexborder);
        // Random.Range with int arguments returns 0 to 9, so indexborder 5 gives a 5 in 10 chance,
        // 0 or less never calls the bridge and 10 or more always does.
        if (Random.Range(0, 10) < indexborder)
        {
            using AndroidJavaClass ad = new AndroidJavaClass("org.roid.sharp.ILBridge");
            ad.CallStatic("mediaLoadNative");
        }
    }
    //获取广告类型，1为admob,2为fb
      public static int OnGetMediaFlag()
      {
          using AndroidJavaClass ad = new AndroidJavaClass("org.roid.sharp.ILBridge");
          return ad.CallStatic<int>("getMediaFlag");
      }

    /// <summary>
    /// 弹出视频广告
    /// </summary>
    public static void OnShowVideoAds()
    {
        Debug.Log("lordetec--弹出视频广告：");
        using AndroidJavaClass ad = new AndroidJavaClass("org.roid.sharp.ILBridge");
        ad.CallStatic("mediaLoadReward");
    }


    /// <summary>
    /// Adshows the confirm vedio ads.
    /// </summary>

    public static void OnShowConfirmVideoAds()
    {
        Debug.Log("lordetec--弹出视频广告：");
        using AndroidJavaClass ad = new AndroidJavaClass("org.roid.sharp.ILBridge");
        ad.CallStatic("mediaLoadConfirmVideo");
    }

    /// <summary>
    /// 弹出全屏视频
    /// </summary>

    public static void OnShowScreenVideoAds(int indexborder)
    {
        // The roll is kept in a variable so it can be logged before the same comparison the native
        // ad uses.
        int scoreRandom = Random.Range(0, 10);
        Debug.Log("lordetec--弹出全屏视频广告随机数："+scoreRandom);
        if (scoreRandom < indexborder)
        {
            using AndroidJavaClass ad = new AndroidJavaClass("org.roid.sharp.ILBridge");
            ad.CallStatic("mediaLoadScreenVideo");
        }
    }


    /// <summary>
    /// 弹出循环Banner
    /// </summary>
    public static void OnShowLoopBannerAds(bool istop)
    {
        Debug.Log("lordetec--弹出LoopBanner广告："+istop);
        using AndroidJavaClass ad = new AndroidJavaClass("org.roid.sharp.ILBridge");
        ad.CallStatic("mediaLoopBanner");
    }




    public static void OnHideBannerAds()
    {

        Debug.Log("lordetec--隐藏Banner广告：");
        using AndroidJavaClass ad = new AndroidJavaClass("org.roid.sharp.ILBridge");
        ad.CallStatic("mediaHideBanner");
    }
    /// <summary>
    /// 插屏视频广告
    /// </summary>

    public static void OnShowInnerVideoAds(int indexborder)
    {
        Debug.Log("lordetec--弹出插屏视频广告："+indexborder);
        // Same ten-value roll as the native ad gate, whereas OnShowInnerAds calls the bridge on
        // every call whatever indexborder is.
        if (Random.Range(0, 10) < indexborder)
        {
            using AndroidJavaClass ad = new AndroidJavaClass("org.roid.sharp.ILBridge");
            ad.CallStatic("mediaLoadInterVideo");
        }
    }
}
