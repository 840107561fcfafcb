/*
 * Runs the in-game pause menu. Its Continue, Main Menu and Restart buttons each log an analytics
 * click, set the shared mGameData.isAlreadyPress guard, then defer their work by mGameData.speed
 * and clear the guard at the end. Every exit path sets Time.timeScale back to 1. The button
 * animators run on unscaled time, so they animate whatever the time scale is.
 */
using UnityEngine;
using UnityEngine.UI;
public class UISetting : BaseView
{
    private Button continueButton;
    private Button backHomeButton;
    private Button againButton;
    private Animator continueAnimator;
    private Animator backHomeAnimator;
    private Animator againAnimator;

    //位置移动面板
    private HCTweenRectTranPosition MovingBox;

    void Awake()
    {
        MovingBox = transform.Find("MovingBox").GetComponent<HCTweenRectTranPosition> ();
        continueButton = transform.Find("MovingBox/ContinueButton").GetComponent<Button>();
        backHomeButton = transform.Find("MovingBox/BackHomeButton").GetComponent<Button>();
        againButton = transform.Find("MovingBox/AgainButton").GetComponent<Button>();
        continueAnimator = continueButton.GetComponent<Animator>();
        backHomeAnimator = backHomeButton.GetComponent<Animator>();
        againAnimator = againButton.GetComponent<Animator>();
        continueAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        backHomeAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        againAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        continueButton.onClick.AddListener(OnContinueButtonClick);
        backHomeButton.onClick.AddListener(OnBackHomeButtonClick);
        againButton.onClick.AddListener(OnAgainButtonClick);
    }

    void Start()
    {

    }

    /// <summary>
    /// Snaps the sliding box to its start position before replaying the tween, so each opening
    /// slides in from the same place.
    /// </summary>
    public void OnHCTForSetting()
    {
        MovingBox.transform.position = MovingBox.Form;
        MovingBox.PlayForward();
    }


    private void OnContinueButtonClick()
    {
        if (mGameData.isAlreadyPress)
        {
            return;
        }


        UnityAdsAndAdmob.GADesignEvent(15, new string[] { "GamingAfter15_Pause", "Click_Continue" });

        // The banner call runs at once, ahead of the deferred block, so mGameData.speed does not
        // delay it.
        UnityAdsAndAdmob._ins.ShowExtraBanner(0);
        mGameData.isAlreadyPress = true;
        GameController._instance.mLogicScheduler.Schedule(delegate ()
        {
            UnityAdsAndAdmob._ins.ShowExtraInterstitial(3);
            SoundManager.Instance.PlayClickButtonAudio();
            SoundManager.Instance.PlayChangePanelAudio("shcklnch");
            Time.timeScale = 1;
            mGameData.OnBattle = true;
            GameController._instance.pm.CloseCurrentPanel();
            PanelManager.instance.uIBattle.propGameObj.SetActive(true);
            // After 0.01 seconds the gun's isShooting flag is cleared unless isUpPress is still
            // true, so a shot is kept going only while that press holds.
            GameController._instance.mLogicScheduler.Schedule(delegate ()
            {
                if (!GameController._instance.mapRoot.shootGun.isUpPress)
                {
                    GameController._instance.mapRoot.shootGun.isShooting = false;
                }
            }, 0.01f);
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }

    private void OnBackHomeButtonClick()
    {
        if (mGameData.isAlreadyPress)
        {
            return;
        }


        UnityAdsAndAdmob.GADesignEvent(15, new string[] { "GamingAfter15_Pause", "Click_MainMenu" });

        mGameData.isAlreadyPress = true;
        GameController._instance.mLogicScheduler.Schedule(delegate ()
        {
            UnityAdsAndAdmob._ins.ShowExtraInterstitial(5);
            SoundManager.Instance.PlayClickButtonAudio();
            //任意门还原
            GameController._instance.mapRoot.shootGun.MovingColliderTrans.gameObject.SetActive(false);
            BackHomeInit();
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }

    private void OnAgainButtonClick()
    {
        if (mGameData.isAlreadyPress)
        {
            return;
        }
        UnityAdsAndAdmob.GADesignEvent(15, new string[] { "GamingAfter15_Pause", "Click_Restart" });

        mGameData.isAlreadyPress = true;
        GameController._instance.mLogicScheduler.Schedule(delegate ()
        {
            UnityAdsAndAdmob._ins.ShowExtraInterstitial(4);
            SoundManager.Instance.PlayClickButtonAudio();
            //任意门还原
            GameController._instance.mapRoot.shootGun.MovingColliderTrans.gameObject.SetActive(false);
            AgainInit();
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }

    /// <summary>
    /// Restarts the current level. The mode stays at UILevel while mapRoot rebuilds, and the 0.2
    /// second timer switches it to LevelBattle.
    /// </summary>
    private void AgainInit()
    {
        Time.timeScale = 1;
        mGameData.mGameModel = GameModel.UILevel;
        GameController._instance.OpenUIBattle();
        GameController._instance.mapRoot.AgainInit();
        GameController._instance.mLogicScheduler.Schedule(delegate ()
        {
            mGameData.mGameModel = GameModel.LevelBattle;
        }, 0.2f);
    }

    /// <summary>
    /// Unlike the settlement screen's home path, this closes one panel rather than two. It also
    /// zeroes currentSquareCount, and OnBattle is cleared only after the main view opens.
    /// </summary>
    private void BackHomeInit()
    {
        Time.timeScale = 1;
        GameController._instance.mapRoot.GoHomeInit();
        GameController._instance.pm.CloseCurrentPanel();
        GameController._instance.OpenUIMain();
        PanelManager.instance.uiMain.OnHCTweenForMain(1);
        mGameData.OnBattle = false;
        mGameData.currentSquareCount = 0;
    }
}
