/*
 * Checks the main menu and the panels opened from it, using the shared GameTest harness: taps by
 * hierarchy path, frames, and native ad messages, with results read from mGameData, what the
 * panels show, and the printed Output. Level indexes count from 0 while button names and
 * BuiltLevel count from 1.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartOpensTheFurthestLevelClampedToTheLast()
    {
        // StartButton opens the furthest level: MaxLevel 3 gives currentLevel 3 and built level 4,
        // and battle mode begins only after the click delay.
        mGameData.MaxLevel = 3;
        Tap("UIMain/BottomBox/StartButton");
        Assert.True(Shown("UIBattle") && Shown("UIMusic"));
        Assert.False(Shown("UIMain") || Shown("MapRoot/HomeView"));
        Assert.Equal(3, mGameData.currentLevel);
        Assert.Equal(4, BuiltLevel);
        Assert.NotEqual(GameModel.LevelBattle, mGameData.mGameModel);
        Wait(0.25f);
        Assert.Equal(GameModel.LevelBattle, mGameData.mGameModel);

        NewStart();
        // MaxLevel 40 is past the last index, 29, and is expected to be clamped to it when the
        // level starts.
        mGameData.MaxLevel = 40;
        StartLevel();
        Assert.Equal(29, mGameData.MaxLevel);
        Assert.Equal(30, BuiltLevel);
    }

    [Fact]
    public void LevelSelectStartsOnlyUnlockedLevels()
    {
        // Unlocking entry 4 enables the button named Level5; Level2 stays locked, which shows that
        // entries are not unlocked in order.
        DataManager._LevelItems[4].islock = false;
        Tap("UIMain/BottomBox/LevelSelectButton");
        Assert.True(Shown("UILevelSelect") && Shown("UIMusic"));
        Assert.True(CanTap("UILevelSelect/MovingBox/Level1"));
        Assert.False(CanTap("UILevelSelect/MovingBox/Level2"));
        Tap("UILevelSelect/MovingBox/Level5");
        Wait(0.25f);
        Assert.False(Shown("UILevelSelect") || Shown("UIMain"));
        Assert.True(Shown("UIBattle"));
        Assert.Equal(4, mGameData.currentLevel);
        Assert.Equal(5, BuiltLevel);
        Assert.Equal(GameModel.LevelBattle, mGameData.mGameModel);
    }

    [Fact]
    public void ShopOpensFromTheMenuAndTheMusicBarGoesBackHome()
    {
        Tap("UIMain/BottomBox/Shop");
        Assert.True(Shown("UIShop") && Shown("UIMusic") && Panels.uiMain.isInShop);
        Assert.False(Shown("MapRoot/HomeView"));
        // The items slide in from their start points.
        Assert.True(Find("UIShop/Item1").transform.position.y < -300);

        Tap("UIMusic/BackHome");
        Assert.False(Shown("UIShop") || Shown("UIMusic") || Panels.uiMain.isInShop);
        Assert.True(Shown("UIMain") && Shown("MapRoot/HomeView"));
        // The bottom bar slides up from its own start point, below its place.
        Assert.True(Find("UIMain/BottomBox").transform.position.y < -1000);
    }

    [Fact]
    public void ShopItemsGrantPropsOnlyWhenWatchedOrPaid()
    {
        // The video item is disabled until a type-2 ad has loaded; tapping it only requests the
        // ad, and props change when the reward message arrives.
        Tap("UIMain/BottomBox/Shop");
        Assert.False(CanTap("UIShop/Item0"));
        Native("LoadControllerState", "{\"adType\":2,\"status\":1}");
        Wait(0.05f);
        Tap("UIShop/Item0");
        Assert.Contains("showAds {\"adType\":2,\"adPlace\":0}", Output);
        Assert.Equal(new[] { 0, 0 }, mGameData.propNum);
        Native("VedioControllerState", "{\"reward\":1}");
        Assert.Equal(new[] { 1, 1 }, mGameData.propNum);
        Tap("UIAwardTip/OkButton");

        // Without a payment the paid items grant nothing and show no award tip.
        Tap("UIShop/Item1");
        Tap("UIShop/Item2");
        Assert.Equal(new[] { 1, 1 }, mGameData.propNum);
        Assert.False(Shown("UIAwardTip"));

        // With a payment recorded, Item1 adds 20 to the first prop, from 1 to 21, and Item2 adds
        // 15 to the second, from 1 to 16.
        UnityAdsAndAdmob.purchaser.paid = 1;
        Tap("UIShop/Item1");
        Assert.Equal(new[] { 21, 1 }, mGameData.propNum);
        Tap("UIShop/Item2");
        Assert.Equal(new[] { 21, 16 }, mGameData.propNum);
    }

    [Fact]
    public void MusicTogglesOnTheMenuAndTheMusicBarKeepInStep()
    {
        // The Close child is expected to be shown while music plays and hidden while it is off,
        // and the menu and music bar icons follow whichever toggle was used.
        AudioSource music = SoundManager.Instance.musicAudio;
        Assert.True(music.isPlaying);
        Tap("UIMain/BottomBox/Music");
        Assert.False(music.isPlaying || Shown("UIMain/BottomBox/Music/Close"));
        Tap("UIMain/BottomBox/Shop");
        Assert.False(Shown("UIMusic/Music/Close"));
        Tap("UIMusic/Music");
        Assert.True(music.isPlaying && Shown("UIMusic/Music/Close"));
        Tap("UIMusic/BackHome");
        Assert.True(Shown("UIMain/BottomBox/Music/Close"));
    }

    [Fact]
    public void ControlsChoiceSwitchesTheMouseColliderAndIsKept()
    {
        // Mode 1 shows the mouse collider and mode 0 hides it; the last choice, mode 1, is
        // expected to be there after a new start.
        Tap("UIMain/BottomBox/Star");
        Assert.True(Shown("UIOperation/MovingBox/Mode0Selected"));
        Tap("UIOperation/MovingBox/Mode1");
        Assert.Equal(1, mGameData.currentOperation);
        Assert.True(Shown("MapRoot/MouseCollider") && Shown("UIOperation/MovingBox/Mode1Selected"));
        Tap("UIOperation/MovingBox/Mode0");
        Assert.False(Shown("MapRoot/MouseCollider"));
        Tap("UIOperation/MovingBox/Mode1");
        Tap("UIOperation/MovingBox/CloseButton");
        Assert.False(Shown("UIOperation"));

        Tap("UIMain/Gift/OkButton");
        NewStart();
        Assert.Equal(1, mGameData.currentOperation);
        Tap("UIMain/BottomBox/Star");
        Assert.True(Shown("UIOperation/MovingBox/Mode1Selected") && Shown("MapRoot/MouseCollider"));
    }

    [Fact]
    public void SignInGiftComesOnceAServerDay()
    {
        // The sign-in gift is up at first start, and the free-gift video button stays hidden until
        // it is closed, even after two seconds.
        Assert.True(Shown("UIMain/Gift"));
        Wait(2);
        Assert.False(Shown("UIMain/VedioButton"));
        Tap("UIMain/Gift/OkButton");
        Assert.False(Shown("UIMain/Gift"));
        Assert.True(Shown("UIMain/VedioButton"));
        Assert.Equal(new[] { 2, 2 }, mGameData.propNum);

        // A new start on the same server day brings no second gift.
        NewStart();
        Assert.False(Shown("UIMain/Gift"));

        // Saving an old GiftTime makes the next start a new day again, so the gift returns.
        PlayerPrefs.SetString("GiftTime", "2000/1/1");
        PlayerPrefs.Save();
        NewStart();
        Assert.True(Shown("UIMain/Gift"));
        Tap("UIMain/Gift/DoubleButton");
        Assert.False(Shown("UIMain/Gift"));
        // The doubled gift takes the saved 2 of each to 6, so it adds 4 of each once the reward
        // arrives.
        Native("VedioControllerState", "{\"reward\":2}");
        Assert.Equal(new[] { 6, 6 }, mGameData.propNum);
    }

    [Fact]
    public void FreeGiftAdWaitsForAReadyAdAndGrantsOneOfEach()
    {
        Tap("UIMain/Gift/OkButton");
        Tap("UIAwardTip/OkButton");
        // A loaded type-0 ad does not enable this button; only a type-2 ad does, and the button is
        // disabled again once tapped.
        Assert.False(CanTap("UIMain/VedioButton"));
        Native("LoadControllerState", "{\"adType\":0,\"status\":1}");
        Wait(0.05f);
        Assert.False(CanTap("UIMain/VedioButton"));
        Native("LoadControllerState", "{\"adType\":2,\"status\":1}");
        Wait(0.05f);
        Tap("UIMain/VedioButton");
        Assert.False(CanTap("UIMain/VedioButton"));
        Assert.Equal(new[] { 2, 2 }, mGameData.propNum);
        Native("VedioControllerState", "{\"reward\":1}");
        Assert.Equal(new[] { 3, 3 }, mGameData.propNum);
    }

    [Fact]
    public void AwardTipShowsWhatWasGranted()
    {
        Tap("UIMain/Gift/OkButton");
        // The tip shows each granted count as "x" plus the number, with the sprite for each prop.
        Assert.Equal("x2", TextAt("UIAwardTip/Item0/Num"));
        Assert.Equal("x2", TextAt("UIAwardTip/Item1/Num"));
        Assert.Equal("Prop1", Find("UIAwardTip/Item1").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Tap("UIAwardTip/OkButton");
        Assert.False(Shown("UIAwardTip"));

        UnityAdsAndAdmob.purchaser.paid = 1;
        Tap("UIMain/BottomBox/Shop");
        // A grant of one prop type uses the first slot, here 15 of the second prop, and hides the
        // second slot.
        Tap("UIShop/Item2");
        Assert.Equal("x15", TextAt("UIAwardTip/Item0/Num"));
        Assert.Equal("Prop1", Find("UIAwardTip/Item0").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.False(Shown("UIAwardTip/Item1"));
    }

    [Fact]
    public void GmtTextIsTheMenuMomentAsToGmtStringWritesIt()
    {
        UIMain menu = Panels.uiMain;
        (menu.year, menu.mouth, menu.day, menu.hour, menu.min, menu.sec) = (2024, 3, 7, 5, 6, 7);
        // The menu's stored parts of a moment must give the same text as ToGMTString for that
        // moment.
        Assert.Equal(UIMain.ToGMTString(new DateTime(2024, 3, 7, 5, 6, 7, DateTimeKind.Utc)), menu.CaculateGMTTime());
    }

    [Fact]
    public void SecondTapDuringTheClickDelayIsIgnored()
    {
        // The first press goes in without waiting, so the tap that follows comes inside the click
        // delay.
        Find("UIMain/BottomBox/StartButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Tap("UIMain/BottomBox/StartButton");
        // Split gives two pieces when the build line occurs once, which proves the level was built
        // a single time.
        Assert.Equal(2, Output.Split("[map] build Level-1").Length);
    }
}
