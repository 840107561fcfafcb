/*
 * Connects the game to an Android ad plugin and to analytics. Show and close requests are sent as
 * JSON with adType (0 banner, 1 interstitial, 2 rewarded video) and adPlace to Java methods on the
 * current Unity activity. Methods that take a JSON string read status reports back: load status
 * updates HasVedio and hasBanner, and video results call the callbacks stored by ShowExtraVedio.
 * hasVedioPlay is set when an interstitial or video is requested and cleared half a second after
 * its result handler runs. Awake sets the static instance and starts Umeng and GameAnalytics, so
 * it must run before other code uses _ins.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using SimpleJson;

public class UnityAdsAndAdmob : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, and null until then.
    /// </summary>
    public static UnityAdsAndAdmob _ins;

    static string AdmobGameID;
    static string AdmobBannerID;
    static string SingleVideo;
    static string RewardedVideo;
    static string gameId;
    static bool enableTestMode = false;
    static Action _handleFinished;
    static Action _handleSkipped;
    static Action _handleFailed;
    static Action _onContinue;

    public static Purchaser purchaser;

    //视频
    public bool hasVedioPlay;

    [HideInInspector]
    public int HasVedio = 0;

    //广告开关

    public static bool isADSShow = true;
    public static bool isNoADS = true;

    /// <summary>
    /// Stays 0 until LoadControllerState reports a banner status, and ShowExtraBanner sends a
    /// request only when it is exactly 1.
    /// </summary>
    int hasBanner = 0;

    private Action _Finished;
    private Action _Failed;

  
    
    /// <summary>
    /// DontDestroyOnLoad keeps the object alive across scenes so the result handlers stay
    /// reachable, and purchaser is read from this same GameObject.
    /// </summary>
    void Awake()
    {
        _ins = this;
        InitGamekeyValue();
        DontDestroyOnLoad(this.gameObject);
        purchaser = GetComponent<Purchaser>();
        GameAnalyticsSDK.GameAnalytics.Initialize();
    }

    void Start()
    {
    
    }


    #region IOS方法
    [DllImport("__Internal", EntryPoint = "_sharedApplication")]
    static extern void _sharedApplication();

    public static void SharedApplication()
    {
    }
#endregion

    public static void ShowCommon()
    {
        if (mGameData.isFirst)
        {
            SharedApplication();
            mGameData.isFirst = false;
        }
    }

    public void InitGamekeyValue()
    {
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Android");
        Umeng.Analytics.SetLogEnabled(false);
    }

    #region 安卓方法

    /// <summary>
    /// Looks up UnityPlayer.currentActivity on each call and invokes the named Java method with the
    /// arguments. The using declarations release both Java references on return, and
    /// AndroidJavaClass only works on Android.
    /// </summary>
    static void RequFunc(string Funcname, params object[] args)
    {
        using AndroidJavaClass currentActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject currentActivity = currentActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call(Funcname, args);
    }

    #endregion
    #region banner
    //开启借口通用
    public void ShowExtraBanner(int adPlace)
    {
        // Both static switches must be true, and either one being false cancels the banner
        // silently.
        if (!isADSShow)
        {
            return;
        }
        if (!isNoADS)
        {
            return;
        }
        if (hasBanner == 1)
        {
            Debug.LogError("--------------------------------显示banner--------------------------");
            JsonObject adJson = new JsonObject();
            adJson.Add("adType", 0);
            adJson.Add("adPlace", adPlace);
            showAds(adJson.ToString());
        }
    }

    //隐藏借口通用
    public void CloseExtraBanner(int adPlace)
    {
        CloseBanner();
    }
    #endregion
    #region 插屏
    //开启插屏
    public void ShowExtraInterstitial(int adPlace)
    {
        // Interstitials start only when MaxLevel is above 14, so level 15 shows one and 14 does
        // not; below that nothing is sent and hasVedioPlay is unchanged.
        if (mGameData.MaxLevel > 14)
        {
            if (!isADSShow)
            {
                return;
            }
            if (!isNoADS)
            {
                return;
            }
            Debug.LogError("--------------------------------播放插屏--------------------------");
            hasVedioPlay = true;
            JsonObject adJson = new JsonObject();
            adJson.Add("adType", 1);
            adJson.Add("adPlace", adPlace);
            showAds(adJson.ToString());
        }
    }
    #endregion
    #region 视频
    public void ShowExtraVedio(Action finish, Action fail, int adPlace = 0)
    {
        Debug.LogError("--------------------------------播放视频--------------------------");
        hasVedioPlay = true;
        // Resetting HasVedio makes JudgeHasVedio report no video until a new adType 2 load status
        // arrives. A later call overwrites the stored callbacks, so only the latest pair receives
        // the result.
        HasVedio = 0;
        _Finished = finish;
        _Failed = fail;
        JsonObject adJson = new JsonObject();
        adJson.Add("adType", 2);
        adJson.Add("adPlace", adPlace);
        showAds(adJson.ToString());
    }
    
    #endregion

    

    public void showAds(string json)
    {
        RequFunc("showAds", json);
    }
    public void isLoaded(int adPlace)
    {
        RequFunc("isLoaded",adPlace);
    }
    public static void closeAds(string json)
    {
        RequFunc("closeAds", json);
    }

    public static void CloseBanner()
    {
        JsonObject adJson = new JsonObject();
        adJson.Add("adType", 0);
        Debug.LogError("关闭banner");
        closeAds(adJson.ToString());
    }

    /// <summary>
    /// When no video is marked loaded, it calls isLoaded with 2 and reports failure at once without
    /// waiting, and a later load status may then set HasVedio.
    /// </summary>
    public void JudgeHasVedio(Action loadFinish,Action loadFail)
    {
        if (HasVedio == 0)
        {
            isLoaded(2);
            if (loadFail != null)
            {
                loadFail();
            }
        }
        else {
            if (loadFinish != null)
            {
                loadFinish();
            }
        }
    }
    

    public  void LoadControllerState(string json)
    {
        JsonObject admobJson = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(json);
        // The status is stored as it comes: any nonzero HasVedio counts as loaded, while hasBanner
        // must equal 1, and other adType values are ignored.
        int adType = admobJson.GetInt("adType");
        int loadState = admobJson.GetInt("status");
        if (adType == 2)
        {
            HasVedio = loadState;
        }
        if (adType == 0)
        {
            hasBanner = loadState;
        }
    }

   
    //视频返回值
    public void VedioControllerState(string json)
    {
        JsonObject admobJson = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(json);
        int reward = admobJson.GetInt("reward");
        // reward 0 calls the fail callback and 1 or 2 call the finish callback. Any other value
        // calls neither, but the reset below is still scheduled.
        switch (reward)
        {
            case 0:
                if (_Failed != null) { _Failed(); }
                break;
                //加载失败
            case 1:
                if (_Finished != null) { _Finished(); }
                break;
                //加载成功
            case 2:

                if (_Finished != null) { _Finished(); }
                //加载成功
                break;
        }
        // The flag is cleared after 0.5 seconds through the game scheduler, which requires
        // GameController._instance to exist.
        GameController._instance.mLogicScheduler.Schedule(() =>
        {
            hasVedioPlay = false;
        }, 0.5f, string.Empty);
       
    }

    //插屏返回值
    public  void InterstitialControllerState(string json)
    {
        GameController._instance.mLogicScheduler.Schedule(()=> {
            hasVedioPlay = false;
        }, 0.5f, string.Empty);
    }
   
    /// <summary>
    /// 统计游戏内部道具的购买数量
    /// </summary>
    /// <param name="levelID">-1代表通关</param>
    public static void GADesignEvent(int levelID, params string[] strArgs)
    {
        
        // levelID -1 is always sent, and any other level is dropped while MaxLevel is below 15.
        if (levelID != -1)
        {
            if (mGameData.MaxLevel < 15)
            {
                return;
            }
        }
        string name = string.Empty;
        // Joins the arguments with colons, so ("Shop","Coin","10") gives "Shop:Coin:10", and no
        // arguments give an empty name.
        for (int i = 0; i < strArgs.Length; i++)
        {
            if (i == 0)
            {
                name += strArgs[i];
            }
            else
            {
                name = name + ":" + strArgs[i];
            }
        }
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(name);
    }

    

    public void unlockOverLevel()
    {
      // This threshold is MaxLevel of 13 or more, while interstitials need above 14.
      if(mGameData.MaxLevel>= 13)
        {
            Debug.LogError("--------------------------------解锁的当前关卡 开启广告缓存--------------------------");
            RequFunc("unlockOverLevel");
        }
    }

}
