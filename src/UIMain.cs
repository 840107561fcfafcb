/*
 * Runs the main menu panel: it wires the bottom-bar buttons, plays the slide-in tweens, keeps the
 * music icon in step with UIMusic, and runs a once-a-day sign-in gift checked against server time.
 * The navigation buttons share a pattern. Each returns while the map is loading or while the
 * shared mGameData.isAlreadyPress flag is set, then sets that flag and clears it inside a callback
 * scheduled on mLogicScheduler after mGameData.speed seconds. Server dates come in through
 * SplitTime, which fills the year to sec fields, and are compared with mGameData.GiftTime to
 * decide whether the gift popup opens. Every reward adds to props 0 and 1 and then opens the award
 * tip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIMain : BaseView
{
    private Button startButton;
    private Button levelSelectButton;
    private Button shopButton;
    private Button musicButton;
    private Button operationButton;
    private GameObject musicImage;
    private HCTweenRectTranPosition TopBox;
    private HCTweenRectTranPosition BottomBox;

    /// <summary>
    /// Tween that brings the gift popup in; it is played one second after the popup is activated.
    /// </summary>
    public HCTweenRectTranPosition GiftHtc;
    public Button vedioButton;
    public Image vedioImage;
    public GameObject giftGameBbj;
    public Button giftOkButton;
    public Button giftDoubleButton;
    /// <summary>
    /// Needs at least two entries, used as the icons for props 0 and 1 in the award tip.
    /// </summary>
    public Sprite[] propSprite;
    public Text[] propText;

    /// <summary>
    /// Set by the shop button, then read and cleared by UIMusic's back-home button, which uses it
    /// to return straight to this panel.
    /// </summary>
    public bool isInShop = false;

    /// <summary>
    /// Filled by SplitTime from the server time string; mouth holds the second field and is passed
    /// to DateTime as the month.
    /// </summary>
    public int year;
    public int mouth;
    public int day;
    public int hour;
    public int min;
    public int sec;

    /// <summary>
    /// When the server answers and the day is not yet signed, opens the gift popup and marks it
    /// signed. It plays GiftHtc after one second, hides the free-video button 0.7 seconds after
    /// that, and saves.
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        // aldreadySign is cleared by GetOnlineTime's callback when the server date differs from
        // GiftTime, so it is checked once the server time has answered.
        GetOnlineTime(() =>
        {
            if (mGameData.aldreadySign == false)
            {
                giftGameBbj.SetActive(true);
                mGameData.aldreadySign = true;
                GameController._instance.mLogicScheduler.Schedule(() =>
                {
                    GiftHtc.PlayForward();
                    GameController._instance.mLogicScheduler.Schedule(() =>
                    {
                        vedioButton.gameObject.SetActive(false);
                    }, 0.7f);
                }, 1);
                DataManager.SavePlayerData();
            }
        });
    }

    void Awake()
    {
        // Child paths are fixed, so a missing child makes transform.Find return null and the
        // GetComponent call throw. The inspector-assigned buttons wired below must be set before
        // Awake runs.
        startButton = transform.Find("BottomBox/StartButton").GetComponent<Button>();
        levelSelectButton = transform.Find("BottomBox/LevelSelectButton").GetComponent<Button>();
        shopButton = transform.Find("BottomBox/Shop").GetComponent<Button>();
        musicButton = transform.Find("BottomBox/Music").GetComponent<Button>();
        operationButton = transform.Find("BottomBox/Star").GetComponent<Button>();
        musicImage = musicButton.transform.Find("Close").gameObject;
        startButton.onClick.AddListener(OnStartButtonClick);
        levelSelectButton.onClick.AddListener(OnLevelSelectButtonClick);
        shopButton.onClick.AddListener(OnShopButtonClick);
        musicButton.onClick.AddListener(OnMusicButtonClick);
        operationButton.onClick.AddListener(OnOperationButtonClick);
        TopBox = transform.Find("TopBox").GetComponent<HCTweenRectTranPosition>();
        BottomBox = transform.Find("BottomBox").GetComponent<HCTweenRectTranPosition>();

        vedioButton.onClick.AddListener(OnVedioButtonClick);
        giftOkButton.onClick.AddListener(OnOkButtonClick);
        giftDoubleButton.onClick.AddListener(OnDoubleButtonClick);
    }

    /// <summary>
    /// Starts with the music icon on and audio state 0, slides both boxes in, and starts the daily
    /// sign-in check through CaculateTime.
    /// </summary>
    private void Start()
    {
        musicImage.SetActive(true);
        SoundManager.Instance.PlayOrStopSoundAudio(0);
        OnHCTweenForMain(1);
        SoundManager.Instance.PlayChangePanelAudio("shcklnch");
        CaculateTime();
    }

    private void Update()
    {
        // Re-enables the free-video button once the ad wrapper reports HasVedio == 1. The
        // interactable check makes the shader keyword change happen once per switch instead of
        // every frame.
        if(UnityAdsAndAdmob._ins.HasVedio == 1)
        {
            if(vedioButton.interactable == false)
            {
                vedioButton.interactable = true;
                vedioImage.material.DisableKeyword("IMAGE_GREY_ON");
            }
        }
    }

    private void OnVedioButtonClick()
    {
        if (!GameController._instance.mapRoot.isLoadingFinish)
            return;
        if (mGameData.isAlreadyPress)
        {
            return;
        }
        // After the press delay this greys out the button and clears HasVedio so Update can
        // re-enable it later. A completed ad grants one of each prop through GetRewardAfterVadio;
        // the second callback does nothing.
        UnityAdsAndAdmob.GADesignEvent(-1, new string[] { "MainMenu_FreeGift" });
        mGameData.isAlreadyPress = true;
        GameController._instance.mLogicScheduler.Schedule(() =>
        {
            UnityAdsAndAdmob._ins.HasVedio = 0;
            vedioButton.interactable = false;
            vedioImage.material.EnableKeyword("IMAGE_GREY_ON");
            UnityAdsAndAdmob._ins.ShowExtraVedio(() =>
            {
                GetRewardAfterVadio();
            }, () => { });
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }

    private void OnOkButtonClick()
    {
        if (!GameController._instance.mapRoot.isLoadingFinish)
            return;
        if (mGameData.isAlreadyPress)
        {
            return;
        }
        // Closes the popup, brings back the free-video button hidden during the popup sequence,
        // and grants the plain sign-in gift: index 1 gives 2 of each prop.
        mGameData.isAlreadyPress = true;
        GameController._instance.mLogicScheduler.Schedule(() =>
        {
            giftGameBbj.SetActive(false);
            vedioButton.gameObject.SetActive(true);
            mGameData.isAlreadyPress = false;
            GetRewardAfterSignIn(1);
        }, mGameData.speed);
    }

    private void OnDoubleButtonClick()
    {
        if (!GameController._instance.mapRoot.isLoadingFinish)
            return;
        if (mGameData.isAlreadyPress)
        {
            return;
        }
        // The popup closes and the video button returns right after the ad is requested, without
        // waiting for either ad callback.
        UnityAdsAndAdmob.GADesignEvent(-1, new string[] { "MainMenu_DoubleSignIn" });
        mGameData.isAlreadyPress = true;
        GameController._instance.mLogicScheduler.Schedule(() =>
        {
            UnityAdsAndAdmob._ins.ShowExtraVedio(() =>
            {
                // Watching the ad doubles the sign-in gift: index 2 gives 4 of each prop. The
                // popup closes even if the ad is not finished, and then the plain gift is given.
                GetRewardAfterSignIn(2);
            }, () => { GetRewardAfterSignIn(1); });
            vedioButton.gameObject.SetActive(true);
            giftGameBbj.SetActive(false);
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }

    public void OnHCTweenForMain(int index)
    {
        TopBox.transform.position = TopBox.Form;
        // Each box starts from its own start point, and then both tweens play forward.
        BottomBox.transform.position = BottomBox.Form;
        TopBox.PlayForward();
        BottomBox.PlayForward();
    }

    private void OnStartButtonClick()
    {
        if (!GameController._instance.mapRoot.isLoadingFinish)
            return;
        if (mGameData.isAlreadyPress)
        {
            return;
        }
        mGameData.isAlreadyPress = true;

        // Enters a level battle at the highest unlocked level, after closing this panel and hiding
        // the map with ShowAndHide(0).
        GameController._instance.mLogicScheduler.Schedule(() =>
        {
            SoundManager.Instance.PlayClickButtonAudio();
            GameController._instance.OpenUIMusic();
            GameController._instance.pm.CloseCurrentPanel();
            GameController._instance.mapRoot.ShowAndHide(0, null);
            GameController._instance.OpenUIBattle();
            PanelManager.instance.uIMusic.InitMusic();
            // MaxLevel is clamped to the last index of LevelDBPlist. With 50 entries, a MaxLevel
            // of 60 becomes 49, currentLevel is set to 49, and OnInitLevelData receives 50, one
            // more than the index.
            if (mGameData.MaxLevel >= GameController._instance.mapRoot.levelBuilder.LevelDBPlist.Count - 1)
            {
                mGameData.MaxLevel = GameController._instance.mapRoot.levelBuilder.LevelDBPlist.Count - 1;
            }
            mGameData.currentLevel = mGameData.MaxLevel;
            GameController._instance.mapRoot.levelBuilder.OnInitLevelData(mGameData.MaxLevel + 1);
            // The mode switches to LevelBattle 0.2 seconds later; UIMusic's back-home logic
            // branches on that mode.
            GameController._instance.mLogicScheduler.Schedule(() =>
            {
                mGameData.mGameModel = GameModel.LevelBattle;
            }, 0.2f);
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }

    private void OnLevelSelectButtonClick()
    {
        if (!GameController._instance.mapRoot.isLoadingFinish)
            return;
        if (mGameData.isAlreadyPress)
        {
            return;
        }
        mGameData.isAlreadyPress = true;
        // Opens the level select together with the music strip, refreshes and animates its list,
        // and hides the map with ShowAndHide(0).
        GameController._instance.mLogicScheduler.Schedule(() =>
        {
            SoundManager.Instance.PlayChangePanelAudio("shcklnch");
            SoundManager.Instance.PlayClickButtonAudio();
            GameController._instance.OpenLevelSelect();
            PanelManager.instance.uILevelSelect.UpdateLevelSelect();
            GameController._instance.OpenUIMusic();
            PanelManager.instance.uIMusic.OnHCTweenForMusic(1);
            PanelManager.instance.uIMusic.InitMusic();
            GameController._instance.mapRoot.ShowAndHide(0, null);
            PanelManager.instance.uILevelSelect.HCTMoving();
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }

    private void OnShopButtonClick()
    {
        if (!GameController._instance.mapRoot.isLoadingFinish)
            return;
        if (mGameData.isAlreadyPress)
        {
            return;
        }
        mGameData.isAlreadyPress = true;
        GameController._instance.mLogicScheduler.Schedule(() =>
        {
            SoundManager.Instance.PlayChangePanelAudio("shcklnch");
            SoundManager.Instance.PlayClickButtonAudio();
            GameController._instance.OpenUIShop();
            // Marks the shop as entered so UIMusic's back button knows to return here.
            isInShop = true;
            PanelManager.instance.uIShop.OnHCTweenForShop(1);
            GameController._instance.OpenUIMusic();
            PanelManager.instance.uIMusic.OnHCTweenForMusic(1);
            PanelManager.instance.uIMusic.InitMusic();
            // isLoadingFinish stays false until the map's ShowAndHide callback runs, so every
            // button that checks it ignores clicks during the transition.
            GameController._instance.mapRoot.isLoadingFinish = false;
            GameController._instance.mapRoot.ShowAndHide(0, () =>
            {
                GameController._instance.mapRoot.isLoadingFinish = true;
            });
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }

    private void OnMusicButtonClick()
    {
        if (!GameController._instance.mapRoot.isLoadingFinish)
            return;
        // Not gated by the press flag, so the toggle acts at once. An active Close icon pairs with
        // PlayOrStopSoundAudio(0) and an inactive one with 1, the same pairing Start uses.
        SoundManager.Instance.PlayClickButtonAudio();
        if (!musicImage.activeSelf)
        {
            musicImage.SetActive(true);
            SoundManager.Instance.PlayOrStopSoundAudio(0);
        }
        else
        {
            musicImage.SetActive(false);
            SoundManager.Instance.PlayOrStopSoundAudio(1);
        }
    }

    private void OnOperationButtonClick()
    {
        // Only the press flag guards this button, so it opens even while the map is loading.
        if (mGameData.isAlreadyPress)
        {
            return;
        }
        mGameData.isAlreadyPress = true;
        GameController._instance.mLogicScheduler.Schedule(() =>
        {
            GameController._instance.OpenUIOperation();
            PanelManager.instance.uIOperation.initOperation();
            PanelManager.instance.uIOperation.OnHCTForOperation();
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }

    /// <summary>
    /// Reports whether the Close icon is active; UIMusic.InitMusic copies this value, and InitMusic
    /// here copies UIMusic's.
    /// </summary>
    public bool CurrentMusicState()
    {
        if (musicImage.activeSelf)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void InitMusic()
    {
        bool currentMusicState = PanelManager.instance.uIMusic.CurrentMusicState();
        if (currentMusicState)
        {
            musicImage.SetActive(true);
        }
        else
        {
            musicImage.SetActive(false);
        }
    }

    /// <summary>
    /// Wraps the single sprite and count into one-element arrays for OpenUIAwardTip.
    /// </summary>
    public void OnOneAwardTips(int itemCount, Sprite ItemSprite, int ItemNum)
    {
        GameController._instance.OpenUIAwardTip(itemCount, new Sprite[] { ItemSprite }, new int[] { ItemNum });
    }

    public void OnTwoAwardTips(int itemCount, Sprite ItemSprite, Sprite ItemSprite2, int ItemNum, int ItemNum2)
    {
        GameController._instance.OpenUIAwardTip(itemCount, new Sprite[] { ItemSprite, ItemSprite2 }, new int[] { ItemNum, ItemNum2 });
    }

    public void GetRewardAfterVadio()
    {
        GetReward(1, 1);
    }

    public void GetRewardAfterSignIn(int index = 1)
    {
        // Doubles the index for each prop, so index 1 gives GetReward(2, 2).
        GetReward(2 * index, 2 * index);
    }

    private void GetReward(int ItemNum, int ItemNum2)
    {
        // Adds ItemNum to prop 0 and ItemNum2 to prop 1, then shows both in the award tip with
        // propSprite[0] and propSprite[1].
        DataManager.AddPropNum(0, ItemNum);
        DataManager.AddPropNum(1, ItemNum2);
        OnTwoAwardTips(2, propSprite[0], propSprite[1], ItemNum, ItemNum2);
    }

    public void CaculateTime()
    {
        LoadRequest();
    }

    void LoadRequest()
    {
        // Unlike GetOnlineTime, this handler itself opens the popup when the server day differs
        // from GiftTime. It then marks the day signed, stores the new day and runs the same tween
        // sequence as OnEnter. Player data is saved whether or not the day changed.
        GameController._instance._webRequestMonitor.GetGMTUniversalTime(null, (dateStr) =>
        {
            SplitTime(dateStr);
            // The key joins the parsed integers, so single-digit months and days carry no leading
            // zero.
            string today = year + "/" + mouth + "/" + day;
            if (today != mGameData.GiftTime)
            {
                giftGameBbj.SetActive(true);
                mGameData.aldreadySign = true;
                mGameData.GiftTime = today;
                GameController._instance.mLogicScheduler.Schedule(() =>
                {
                    GiftHtc.PlayForward();
                    GameController._instance.mLogicScheduler.Schedule(() =>
                    {
                        vedioButton.gameObject.SetActive(false);
                    }, 0.7f);
                }, 1);

            }
            
            DataManager.SavePlayerData();
        });
    }

    void GetOnlineTime(Action answered)
    {
        // Only resets aldreadySign and updates GiftTime when the day changed; the popup decision
        // is left to the answered callback.
        GameController._instance._webRequestMonitor.GetGMTUniversalTime(null, (dateStr) =>
        {
            SplitTime(dateStr);
            string today = year + "/" + mouth + "/" + day;
            if (today != mGameData.GiftTime)
            {
                mGameData.aldreadySign = false;
                mGameData.GiftTime = today;
            }
            answered();
        });
    }

    // 时间分解
    void SplitTime(string dateTime)
    {
        // Expects at least six slash-separated integers in year, month, day, hour, minute, second
        // order. Fewer fields throw IndexOutOfRangeException, and non-numeric parts make int.Parse
        // throw FormatException.
        string[] time = dateTime.Split('/');
        year = int.Parse(time[0]);
        mouth = int.Parse(time[1]);
        day = int.Parse(time[2]);
        hour = int.Parse(time[3]);
        min = int.Parse(time[4]);
        sec = int.Parse(time[5]);
    }

    // 转换日期格式并返回
    public string CaculateGMTTime()
    {
        // Relies on SplitTime having run first: while the fields are still zero, the DateTime
        // constructor throws ArgumentOutOfRangeException.
        return ToGMTString(new DateTime(year, mouth, day, hour, min, sec, DateTimeKind.Utc));
    }

    // 转换的工具
    public static string ToGMTString(DateTime dt)
    {
        // Uses the DateTime's Kind; an Unspecified value is treated as local time, so the server
        // time is made as UTC. The output uses the current culture's default format.
        return dt.ToUniversalTime().ToString();
    }
}
