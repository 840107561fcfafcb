/*
 * Drives the end-of-level screen. On a win it raises progress, unlocks the next level, may open a
 * rating prompt and saves; on a loss it resets lives and shows the fail panel. Both panels share a
 * reward-video button that is greyed when clicked and re-enabled in Update once
 * UnityAdsAndAdmob._ins.HasVedio is 1 again. Each click handler sets the shared
 * mGameData.isAlreadyPress guard, and the action deferred by mGameData.speed clears it, so other
 * clicks in that window are ignored. Next and Again both run through AgainInit and Again, where
 * isNext chooses between advancing and replaying.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UISettelment : BaseView
{
    private GameObject successPanel;
    private GameObject failPanel;
    private Button nextButton;
    private Button failAgainButton;
    private Text failTitleText;
    private Text successTitleText;
    public GameObject successBG;
    public GameObject failBG;
    /// <summary>
    /// Only the Next handler sets this, and it must be set before AgainInit. Again reads it to pick
    /// the next-level path and clears it there; on the replay path it is already false.
    /// </summary>
    private bool isNext;


    public GameObject victoryEffect;
    private GameObject victoryTitle;//胜利艺术字

    public Button propRewardButton;
    public Image vedioImage;
    /// <summary>
    /// Marks a rating prompt that was due but held back because mGameData.isHasAccess was false.
    /// JudgeEvaluate only raises it when it is 0 and resets it to 0 when it is positive, so it
    /// never goes above 1.
    /// </summary>
    private int evaluateCount = 0;//订阅计数器

    /// <summary>
    /// Chooses which analytics category the reward-button and main-menu clicks report under.
    /// </summary>
    private int successOrFail; //成功为1，失败为0
    void Awake()
    {
        successPanel = transform.Find("Parent/SuccessPanel").gameObject;
        failPanel = transform.Find("Parent/FailPanel").gameObject;
        nextButton = successPanel.transform.Find("NextButton").GetComponent<Button>();
        failAgainButton = failPanel.transform.Find("AgainButton").GetComponent<Button>();
      
        failTitleText = failPanel.transform.Find("Title").GetComponent<Text>();
        successTitleText = successPanel.transform.Find("Title").GetComponent<Text>();
        victoryTitle = successPanel.transform.Find("ImageTitle").gameObject;
        nextButton.onClick.AddListener(OnNextButtonClick);
        failAgainButton.onClick.AddListener(OnFailAgainButtonClick);
        // The reward flow is deferred by mGameData.speed like the other buttons. When the video
        // completes, the main view grants the reward; the second callback returns without doing
        // anything.
        propRewardButton.onClick.AddListener(delegate()
        {
            if (mGameData.isAlreadyPress)
            {
                return;
            }
            mGameData.isAlreadyPress = true;
            GameController._instance.mLogicScheduler.Schedule(delegate ()
            {

                if(successOrFail==1)
                {
                    //胜利界面点击
                    UnityAdsAndAdmob.GADesignEvent(15, new string[] { "GamingAfter15_LevelFinsh", "Click_FreeProp" });
                }
                else if(successOrFail==0)
                {
                    //失败界面点击
                    UnityAdsAndAdmob.GADesignEvent(15, new string[] { "GamingAfter15_Lose", "Click_FreeProp" });
                }

                // HasVedio is cleared and the button greyed together, so Update cannot turn the
                // button back on until HasVedio is 1 again.
                UnityAdsAndAdmob._ins.HasVedio = 0;
                propRewardButton.interactable = false;
                vedioImage.material.EnableKeyword("IMAGE_GREY_ON");

                UnityAdsAndAdmob._ins.ShowExtraVedio(delegate ()
                {
                    PanelManager.instance.uiMain.GetRewardAfterVadio();
                }, delegate ()
                { return; }, 0);
                mGameData.isAlreadyPress = false;
            }, mGameData.speed);
        });
        successPanel.SetActive(false);
        failPanel.SetActive(false);

    }

    /// <summary>
    /// Polled every frame. The interactable check makes the restore run once each time a video
    /// becomes available, not on every frame after that.
    /// </summary>
    void Update()
    {
        if (UnityAdsAndAdmob._ins.HasVedio == 1 && !propRewardButton.interactable)
        {
            propRewardButton.interactable = true;
            vedioImage.material.DisableKeyword("IMAGE_GREY_ON");
        }
    }

    /// <summary>
    /// The analytics click is logged at once, but the interstitial, sounds and level change wait
    /// mGameData.speed seconds. isNext is set before AgainInit so that Again takes the advance
    /// path.
    /// </summary>
    private void OnNextButtonClick()
    {
        if (mGameData.isAlreadyPress)
        {
            return;
        }

        UnityAdsAndAdmob.GADesignEvent(15, new string[] { "GamingAfter15_LevelFinsh", "Click_Next" });
        mGameData.isAlreadyPress = true;
        GameController._instance.mLogicScheduler.Schedule(delegate ()
        {
            UnityAdsAndAdmob._ins.ShowExtraInterstitial(2);
            SoundManager.Instance.StopFireworksAudio();
            SoundManager.Instance.PlayClickButtonAudio();
            isNext = true;
            AgainInit();
            propRewardButton.gameObject.SetActive(false);
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }

    /// <summary>
    /// Follows the same deferred pattern as Next, but isNext stays false, so Again rebuilds the
    /// current level instead of moving on.
    /// </summary>
    private void OnFailAgainButtonClick()
    {
        if (mGameData.isAlreadyPress)
        {
            return;
        }
        mGameData.isAlreadyPress = true;
        GameController._instance.mLogicScheduler.Schedule(delegate ()
        {
            UnityAdsAndAdmob._ins.ShowExtraInterstitial(1);
            SoundManager.Instance.StopFireworksAudio();
            SoundManager.Instance.PlayClickButtonAudio();
            AgainInit();
            propRewardButton.gameObject.SetActive(false);
            mGameData.isAlreadyPress = false;

        }, mGameData.speed);
    }

    /// <summary>
    /// MaxLevel grows only when the finished index is at or above it. With MaxLevel 5, finishing
    /// index 5 makes it 6, while replaying index 3 leaves it at 5. The next level is unlocked
    /// unless this is the last entry in LevelDBPlist; with 30 entries, index 29 unlocks nothing.
    /// JudgeEvaluate runs before both saves, so an aldreadyAccess change it makes is in memory when
    /// they run.
    /// </summary>
    public void ShowSuccessPanel()
    {
        successOrFail = 1;       
        propRewardButton.gameObject.SetActive(true);


        SoundManager.Instance.OpenFireAudio();
        victoryEffect.SetActive(true);
        SoundManager.Instance.StopBrickAudio();
        mGameData.currentSquareCount = 0;
        SoundManager.Instance.Playfireworks1Audio();
        GameController._instance.mLogicScheduler.Schedule(delegate ()
        {
            SoundManager.Instance.Playfireworks1Audio();
        }, 4.257f);
        if (mGameData.MaxLevel <= mGameData.currentLevel)
            mGameData.MaxLevel = mGameData.MaxLevel + 1;
        if (mGameData.currentLevel < GameController._instance.mapRoot.levelBuilder.LevelDBPlist.Count - 1)//动态限定当前关最大数
            DataManager._LevelItems[mGameData.currentLevel + 1].islock = false;
        UnityAdsAndAdmob._ins.unlockOverLevel();
        JudgeEvaluate();
        DataManager.SavePlayerData();
        DataManager.SaveSuccessStars();
        successPanel.SetActive(true);
        successBG.SetActive(true);
        // Level indices are zero-based, so index 4 is titled 5. The art title shifts further left
        // once the shown number reaches 100, which is index 99.
        successTitleText.text = mGameData.currentLevel + 1 + string.Empty;
        if (mGameData.currentLevel + 1 <= 99)
        {
            victoryTitle.transform.localPosition = new Vector3(-137, 532f, 0);
        }
        else
        {
            victoryTitle.transform.localPosition = new Vector3(-193, 532f, 0);
        }

        Umeng.GA.FinishLevel("Level-" + (mGameData.currentLevel + 1));
    }

    

    /// <summary>
    /// 订阅判断方法
    /// </summary>
    private void JudgeEvaluate()
    {
        // Once aldreadyAccess is set, no prompt is ever shown again. Indices 4 and 14 (levels 5
        // and 15) and any index above 19 trigger a prompt. Above 19, a prompt shown for that level
        // sets aldreadyAccess. A held-back prompt takes the place of the win's own.
        if (!mGameData.aldreadyAccess)
        {
            // Example: a win at index 4 without isHasAccess raises the counter to 1. The next win
            // at any index resets it and opens the prompt, even if that index would not trigger a
            // prompt on its own.
            if (evaluateCount > 0)//计数器+1的时候还没有好评允许弹，继续下一关
            {
                evaluateCount = 0;
                GameController._instance.OpenUIEvaluatePanel();
            }
            else if (mGameData.currentLevel == 4 || mGameData.currentLevel == 14 || mGameData.currentLevel > 19)
            {
                if (mGameData.isHasAccess)
                {
                    // Indices 4 and 14 can prompt again when replayed, because only indices above
                    // 19 set aldreadyAccess.
                    if (mGameData.currentLevel > 19)
                    {
                        mGameData.aldreadyAccess = true;
                    }
                    GameController._instance.OpenUIEvaluatePanel();
                  
                }
                else
                {
                    evaluateCount++;
                }


                
            }
        }
    }

    /// <summary>
    /// Resets the per-attempt state: square count to 0 and lives to 2. Unlike ShowSuccessPanel,
    /// this path saves nothing, unlocks nothing and leaves MaxLevel alone.
    /// </summary>
    public void ShowFailPanel()
    {
        successOrFail = 0;        
        propRewardButton.gameObject.SetActive(true);

        SoundManager.Instance.OpenFireAudio();
        SoundManager.Instance.PlayLostAudio();
        SoundManager.Instance.StopBrickAudio();
        failPanel.SetActive(true);
        failBG.SetActive(true);
        mGameData.currentSquareCount = 0;
        mGameData.currentLives = 2;
        failTitleText.text = mGameData.currentLevel + 1 + string.Empty;
        Umeng.GA.FailLevel("Level-" + (mGameData.currentLevel + 1));
    }

    /// <summary>
    /// Again runs first. Both panels and both backgrounds are then hidden so that none of them
    /// stays over the reopened battle view.
    /// </summary>
    private void AgainInit()
    {
        Again();
        successPanel.SetActive(false);
        failPanel.SetActive(false);
        failBG.SetActive(false);
        successBG.SetActive(false);
    }

    /// <summary>
    /// Both paths close the current panel, reopen the battle view and reset the gun. mGameModel
    /// then stays at UILevel until the 0.2 second timer sets LevelBattle. The next-level path does
    /// its work inside the ShowAndHide callback: it reloads star data, resets CurrentSequence,
    /// hides the moving collider and advances the level index.
    /// </summary>
    private void Again()
    {
        //埋点 挑战失败
        if (!isNext)
            UnityAdsAndAdmob.GADesignEvent(15, new string[] { "GamingAfter15_Lose", "Click_Restart" });

        GameController._instance.pm.CloseCurrentPanel();
        GameController._instance.OpenUIBattle();
        if (!isNext)
        {
            GameController._instance.mapRoot.shootGun.ReSetGun();
            mGameData.mGameModel = GameModel.UILevel;
            GameController._instance.mapRoot.AgainInit();
        }
        else
        {
            GameController._instance.mapRoot.shootGun.ReSetGun();
            GameController._instance.mapRoot.ShowAndHide(0, delegate
            {
                mGameData.mGameModel = GameModel.UILevel;
                DataManager.LoadLevelStarInfo();
                GameController._instance.mapRoot.CurrentSequence = 0;
                //任意门还原
                GameController._instance.mapRoot.shootGun.MovingColliderTrans.gameObject.SetActive(false);
                mGameData.currentLevel++;
                // The clamp keeps the index in range. With 30 levels, advancing from 29 gives 30,
                // which is pulled back to 29, so the last level loads again.
                if (mGameData.currentLevel > GameController._instance.mapRoot.levelBuilder.LevelDBPlist.Count - 1)//动态限定当前关最大数
                    mGameData.currentLevel = GameController._instance.mapRoot.levelBuilder.LevelDBPlist.Count - 1;
                // This receives the index plus one, the same number the panel titles show.
                GameController._instance.mapRoot.levelBuilder.OnInitLevelData(mGameData.currentLevel + 1);
            });
            // This is cleared right after ShowAndHide is called; the callback itself never reads
            // isNext.
            isNext = false;
        }
        victoryEffect.SetActive(false);
        GameController._instance.mLogicScheduler.Schedule(delegate ()
        {
            mGameData.mGameModel = GameModel.LevelBattle;
        }, 0.2f);
    }

    /// <summary>
    /// Returns to the main menu from either panel. The click is logged under the category that
    /// successOrFail selects. It then hides the reward button and stops the fireworks, closes
    /// panels and opens the main view, resets the map and mode, and hides the panels, backgrounds
    /// and victory effect.
    /// </summary>
    public void BackHomeInit()
    {
        if(successOrFail==1)
        {
            //胜利界面点击
            UnityAdsAndAdmob.GADesignEvent(15, new string[] { "GamingAfter15_LevelFinsh", "Click_MainMenu" });
        }
        else if(successOrFail==0)
        {
            //失败界面点击
            UnityAdsAndAdmob.GADesignEvent(15, new string[] { "GamingAfter15_Lose", "Click_MainMenu" });
        }

        propRewardButton.gameObject.SetActive(false);

        SoundManager.Instance.PlayClickButtonAudio();
        SoundManager.Instance.StopFireworksAudio();
        mGameData.OnBattle = false;
        GameController._instance.pm.CloseCurrentPanel();
        GameController._instance.pm.CloseCurrentPanel();
        GameController._instance.OpenUIMain();
        PanelManager.instance.uiMain.OnHCTweenForMain(1);
        GameController._instance.mapRoot.GoHomeInit();
        mGameData.mGameModel = GameModel.UILevel;
        successPanel.SetActive(false);
        failPanel.SetActive(false);
        victoryEffect.SetActive(false);
        failBG.SetActive(false);
        successBG.SetActive(false);
    }


    public void OnHCTweenForSuccess(int index)
    {
    }
    public void OnHCTweenForFail(int index)
    {
    }

}
