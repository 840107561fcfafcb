/*
 * Plays the end of a battle through the shared GameTest harness: each test starts a level from the
 * menu, calls ShowSuccessPanel or ShowFailPanel on the result panel directly, then taps buttons by
 * their paths and checks saved progress, which panels are shown, the time scale and the level the
 * map builder made. Level numbers appear in two forms: currentLevel and MaxLevel count from 0,
 * while BuiltLevel and the panel titles count from 1, so currentLevel 1 goes with built level 2
 * and title "2".
 */
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    private static UISettelment Result => Panels.uISettelment;

    [Fact]
    public void ResultPanelsWinLoseNextAgainAndHome()
    {
        // On fresh data this starts level index 0, which builds level 1.
        StartLevel();
        Result.ShowSuccessPanel();
        // Winning level 0 is expected to raise MaxLevel to 1, unlock the next entry of _LevelItems
        // and store MaxLevel in PlayerPrefs, read back here as the text "1".
        Assert.Equal(1, mGameData.MaxLevel);
        Assert.False(DataManager._LevelItems[1].islock);
        Assert.Equal("1", TextAt("UISettelment/Parent/SuccessPanel/Title"));
        Assert.Equal("1", PlayerPrefs.GetString("MaxLevel"));
        Tap("UISettelment/Parent/SuccessPanel/NextButton");
        Assert.False(Shown("UISettelment/Parent/SuccessPanel"));
        Assert.Equal(1, mGameData.currentLevel);
        Assert.Equal(2, BuiltLevel);

        // With no lives left, showing the fail panel is expected to set currentLives back to 2.
        mGameData.currentLives = 0;
        Result.ShowFailPanel();
        Assert.Equal(2, mGameData.currentLives);
        Assert.Equal("2", TextAt("UISettelment/Parent/FailPanel/Title"));
        // Zeroing builtLevel first means the check after the tap can only pass if AgainButton
        // builds the level again.
        GameController._instance.mapRoot.levelBuilder.builtLevel = 0;
        Tap("UISettelment/Parent/FailPanel/AgainButton");
        Assert.False(Shown("UISettelment/Parent/FailPanel"));
        Assert.Equal(2, BuiltLevel);

        Result.ShowFailPanel();
        // A loaded type-2 ad is the kind the reward buttons wait for; the short wait gives the
        // panel frames to make PropRewardButton tappable.
        Native("LoadControllerState", "{\"adType\":2,\"status\":1}");
        Wait(0.05f);
        Tap("UISettelment/PropRewardButton");
        // A reward of 1 grants one of each prop, from 0 and 0 to 1 and 1; the award tip that
        // follows must be closed before other buttons are tapped.
        Native("VedioControllerState", "{\"reward\":1}");
        Assert.Equal(new[] { 1, 1 }, mGameData.propNum);
        Tap("UIAwardTip/OkButton");

        // Going home from the music bar during a battle is expected to leave the map empty, with
        // BuiltLevel 0.
        Tap("UIMusic/BackHome");
        Assert.True(Shown("UIMain") && Shown("MapRoot/HomeView"));
        Assert.False(Shown("UIBattle") || Shown("UIMusic") || Shown("UISettelment/Parent/FailPanel"));
        Assert.Equal(0, BuiltLevel);
    }

    [Fact]
    public void NextAtTheLastLevelStaysThereAndReplayKeepsMaxLevel()
    {
        // Index 29 is the last level, so Next cannot go further and builds level 30 again.
        mGameData.MaxLevel = 29;
        StartLevel();
        Result.ShowSuccessPanel();
        Tap("UISettelment/Parent/SuccessPanel/NextButton");
        Assert.Equal(29, mGameData.currentLevel);
        Assert.Equal(30, BuiltLevel);

        // Replaying an earlier level, index 3 below MaxLevel 5, must not lower MaxLevel.
        mGameData.MaxLevel = 5;
        mGameData.currentLevel = 3;
        Result.ShowSuccessPanel();
        Assert.Equal(5, mGameData.MaxLevel);
    }

    [Fact]
    public void RatingPromptAfterLevelFiveAndHeldBackWithoutAccess()
    {
        // Winning level index 4 raises MaxLevel to 5, the point where the rating prompt is
        // expected.
        mGameData.MaxLevel = 4;
        StartLevel();
        Result.ShowSuccessPanel();
        Assert.True(Shown("UIEvaluatePanel"));
        Tap("UIEvaluatePanel/CloseButton");
        Assert.False(Shown("UIEvaluatePanel"));

        NewStart();
        // With isHasAccess false, the win that reaches MaxLevel 15 shows no prompt, yet the
        // following win does.
        mGameData.MaxLevel = 14;
        mGameData.isHasAccess = false;
        StartLevel();
        Result.ShowSuccessPanel();
        Assert.False(Shown("UIEvaluatePanel"));
        Tap("UISettelment/Parent/SuccessPanel/NextButton");
        Result.ShowSuccessPanel();
        Assert.True(Shown("UIEvaluatePanel"));
    }

    [Fact]
    public void PauseContinuesRestartsAndGoesHome()
    {
        // Pausing sets the time scale to 0 and hides the props bar; Continue must restore both.
        StartLevel();
        Tap("UIBattle/PauseButton");
        Assert.True(Shown("UISetting"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Shown("UIBattle/Props"));
        Tap("UISetting/MovingBox/ContinueButton");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("UISetting"));
        Assert.True(Shown("UIBattle/Props") && mGameData.OnBattle);

        Tap("UIBattle/PauseButton");
        GameController._instance.mapRoot.levelBuilder.builtLevel = 0;
        Tap("UISetting/MovingBox/AgainButton");
        Assert.False(Shown("UISetting"));
        Assert.Equal(1, BuiltLevel);
        Assert.Equal(1, Time.timeScale);

        // Going home from the pause menu must restore time scale 1 and leave battle mode, and a
        // new start must bring back the props bar hidden by the pause.
        Tap("UIBattle/PauseButton");
        Tap("UISetting/MovingBox/BackHomeButton");
        Assert.True(Shown("UIMain") && Shown("MapRoot/HomeView"));
        Assert.False(Shown("UISetting") || Shown("UIMusic"));
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(GameModel.LevelBattle, mGameData.mGameModel);
        StartLevel();
        Assert.True(Shown("UIBattle/Props"));
    }

    [Fact]
    public void ShopFromBattleReturnsToTheBattle()
    {
        // The shop opened from a battle stops time like the pause menu; tapping its background
        // panel closes it and resumes the battle.
        StartLevel();
        Tap("UIBattle/ShopButton");
        Assert.True(Shown("UIShop") && Panels.uiMain.isInShop);
        Assert.Equal(0, Time.timeScale);
        Tap("UIShop/Panel");
        Assert.False(Shown("UIShop") || Panels.uiMain.isInShop);
        Assert.True(Shown("UIBattle/Props"));
        Assert.Equal(1, Time.timeScale);
    }
}
