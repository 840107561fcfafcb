/*
 * Makes one button for each entry of DataManager._LevelItems, disables locked levels in
 * UpdateLevelSelect and slides the button box in with HCTMoving. A tap counts only once the map
 * has loaded and while no other tap holds the shared isAlreadyPress lock. The level then starts
 * through the scheduler mGameData.speed seconds later, and that scheduled step also releases the
 * lock.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level select: one button a level, usable while that level is unlocked.
/// </summary>
public class UILevelSelect : BaseView
{
    private HCTweenRectTranPosition MovingBox;
    private List<Button> levelButtons = new List<Button>();

    void Awake()
    {
        MovingBox = transform.Find("MovingBox").GetComponent<HCTweenRectTranPosition>();
        for (int i = 0; i < DataManager._LevelItems.Count; i++)
        {
            // Copies i on each pass: the lambda would otherwise capture the single loop variable
            // and see its final value, so every button would get the same level.
            int level = i;
            Button levelButton = transform.Find("MovingBox/Level" + (i + 1)).GetComponent<Button>();
            levelButton.onClick.AddListener(() => OnLevelButtonClick(level));
            levelButtons.Add(levelButton);
        }
    }

    public void UpdateLevelSelect()
    {
        // Indexes _LevelItems with the button's position, so the buttons made in Awake and the
        // level list must keep the same order and count.
        for (int i = 0; i < levelButtons.Count; i++)
        {
            levelButtons[i].interactable = !DataManager._LevelItems[i].islock;
        }
    }

    public void HCTMoving()
    {
        MovingBox.transform.position = MovingBox.Form;
        MovingBox.PlayForward();
    }

    private void OnLevelButtonClick(int level)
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
            // Starts the chosen level the way UIMain's Start button starts the furthest one; the
            // music bar is already shown.
            SoundManager.Instance.PlayClickButtonAudio();
            GameController._instance.pm.CloseCurrentPanel();
            GameController._instance.pm.CloseCurrentPanel();
            GameController._instance.OpenUIBattle();
            mGameData.currentLevel = level;
            GameController._instance.mapRoot.levelBuilder.OnInitLevelData(level + 1);
            GameController._instance.mLogicScheduler.Schedule(() =>
            {
                mGameData.mGameModel = GameModel.LevelBattle;
            }, 0.2f);
            mGameData.isAlreadyPress = false;
        }, mGameData.speed);
    }
}
