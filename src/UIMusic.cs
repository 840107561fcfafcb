/*
 * Runs the music strip shown over the shop, level select and battle panels. Its music toggle
 * mirrors the main panel's icon, its operation button opens the controls panel, and its back-home
 * button returns to the main menu. Back-home uses the same press-flag and scheduler pattern as
 * UIMain and picks its route from UIMain.isInShop and mGameData.mGameModel. InitMusic here and in
 * UIMain copy each other's icon state, so both toggles agree after a panel change.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMusic : BaseView
{
    private Button backHomeButton;
    private Button musicButton;
    private Button operationButton;
    private GameObject musicImage;
    private HCTweenRectTranPosition starHCT;

    void Awake()
    {
        musicButton = transform.Find("Music").GetComponent<Button>();
        musicImage = musicButton.transform.Find("Close").gameObject;
        backHomeButton = transform.Find("BackHome").GetComponent<Button>();
        operationButton = transform.Find("Star").GetComponent<Button>();
        // The tween sits on this panel's own root.
        starHCT = GetComponent<HCTweenRectTranPosition>();
        backHomeButton.onClick.AddListener(OnBackHomeButtonClick);
        musicButton.onClick.AddListener(OnMusicButtonClick);
        operationButton.onClick.AddListener(OnOperationButtonClick);
    }

    public void OnHCTweenForMusic(int index)
    {
        // Always resets to the start point but plays forward only for index 1; any other value
        // leaves the strip at its start position.
        starHCT.transform.position = starHCT.Form;
        if (index == 1)
        {
            starHCT.PlayForward();
        }
    }

    private void OnMusicButtonClick()
    {
        // Same toggle as UIMain's, with no loading or press guard.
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

    public void InitMusic()
    {
        bool currentMusicState = PanelManager.instance.uiMain.CurrentMusicState();
        if (currentMusicState)
        {
            musicImage.SetActive(true);
        }
        else
        {
            musicImage.SetActive(false);
        }
    }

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

    private void OnBackHomeButtonClick()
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
            SoundManager.Instance.PlayClickButtonAudio();
            // The shop shortcut applies only while the game is still in MainBegin. It reopens the
            // main panel, reloads the map with ShowAndHide(1) while blocking clicks, syncs the
            // music icon and clears isInShop. Every other case goes through Result.
            if (PanelManager.instance.uiMain.isInShop && mGameData.mGameModel == GameModel.MainBegin)
            {
                GameController._instance.pm.CloseCurrentPanel();
                GameController._instance.OpenUIMain();
                PanelManager.instance.uiMain.OnHCTweenForMain(1);
                GameController._instance.mapRoot.isLoadingFinish = false;
                GameController._instance.mapRoot.ShowAndHide(1, () =>
                {
                    GameController._instance.mapRoot.isLoadingFinish = true;
                });
                PanelManager.instance.uiMain.InitMusic();
                PanelManager.instance.uiMain.isInShop = false;
            }
            else
            {
                Result();
            }
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }

    private void OnOperationButtonClick()
    {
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

    private void Result()
    {
        // In a level battle, this shows interstitial 6 and hands control to the settlement panel's
        // BackHomeInit instead of reopening the main menu here. Otherwise it reopens the main
        // panel the same way as the shop route.
        if (mGameData.mGameModel == GameModel.LevelBattle)
        {
            UnityAdsAndAdmob._ins.ShowExtraInterstitial(6);
            PanelManager.instance.uISettelment.BackHomeInit();
        }
        else
        {
            SoundManager.Instance.PlayChangePanelAudio("shcklnch");
            GameController._instance.pm.CloseCurrentPanel();
            GameController._instance.OpenUIMain();
            PanelManager.instance.uiMain.OnHCTweenForMain(1);
            GameController._instance.mapRoot.isLoadingFinish = false;
            GameController._instance.mapRoot.ShowAndHide(1, () =>
            {
                GameController._instance.mapRoot.isLoadingFinish = true;
            });
        }

        // Runs on both branches so the main panel's icon matches this strip.
        PanelManager.instance.uiMain.InitMusic();
    }
}
