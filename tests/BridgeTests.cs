using Xunit;

public class BridgeTests : GameTest
{
    private static UnityAdsAndAdmob Ads => UnityAdsAndAdmob._ins;

    [Fact]
    public void AdBridgeGatesInterstitialsAndBannerAndRoutesRewards()
    {
        // At MaxLevel 14 interstitials and banners print no request; at 15 they do.
        mGameData.MaxLevel = 14;
        Ads.ShowExtraInterstitial(1);
        Ads.ShowExtraBanner(0);
        // Only the ad requests are checked as absent below, so the unlockOverLevel line looked for
        // later may already come from this call.
        Ads.unlockOverLevel();
        Assert.DoesNotContain("\"adType\":1", Output);
        Assert.DoesNotContain("\"adType\":0", Output);
        mGameData.MaxLevel = 15;
        Ads.ShowExtraInterstitial(1);
        Assert.Contains("[native] showAds {\"adType\":1,\"adPlace\":1}", Output);
        Assert.Contains("[native] unlockOverLevel", Output);
        // The banner is shown only after the native side reports a type-0 ad loaded.
        Native("LoadControllerState", "{\"adType\":0,\"status\":1}");
        Ads.ShowExtraBanner(0);
        Assert.Contains("[native] showAds {\"adType\":0,\"adPlace\":0}", Output);

        // Each reward code closes one request: 0 calls the fail action, 1 and 2 call the finish
        // action, and 3 calls neither, giving "fail finish finish ".
        string result = "";
        foreach (int reward in new[] { 0, 1, 2, 3 })
        {
            Ads.ShowExtraVedio(() => result += "finish ", () => result += "fail ");
            Native("VedioControllerState", "{\"reward\":" + reward + "}");
        }
        Assert.Equal("fail finish finish ", result);
    }

    [Fact]
    public void AnalyticsEventsAreGatedByLevelAndJoined()
    {
        StartLevel();
        Tap("UIBattle/PauseButton");
        Tap("UISetting/MovingBox/ContinueButton");
        // At MaxLevel 0 pause events carry no GamingAfter15 event; once MaxLevel is 15, the same
        // taps log it.
        Assert.DoesNotContain("GamingAfter15", Output);
        Tap("UIBattle/ShopButton");
        Tap("UIShop/Item1");
        Assert.Contains("[gameanalytics] design Shop_Event:Click_BuyShotProp:0", Output);
        Panels.uISettelment.ShowFailPanel();
        // The fail event names level index 0 as Level-1.
        Assert.Contains("[umeng] fail Level-1", Output);

        mGameData.MaxLevel = 15;
        Tap("UIBattle/PauseButton");
        Tap("UISetting/MovingBox/ContinueButton");
        Assert.Contains("[gameanalytics] design GamingAfter15_Pause:Click_Continue", Output);
    }

    [Fact]
    public void SavedDataIsThereAfterANewStart()
    {
        // Closing the sign-in gift grants 2 of each prop before the level is won.
        Tap("UIMain/Gift/OkButton");
        StartLevel();
        Panels.uISettelment.ShowSuccessPanel();
        // NewStart puts mGameData back to its start values, so MaxLevel 1 and the props can only
        // come from the saved data.
        NewStart();
        Assert.Equal(1, mGameData.MaxLevel);
        Assert.Equal(new[] { 2, 2 }, mGameData.propNum);
        Tap("UIMain/BottomBox/LevelSelectButton");
        // MaxLevel 1 unlocks the button for level 2 and no further.
        Assert.True(CanTap("UILevelSelect/MovingBox/Level2"));
        Assert.False(CanTap("UILevelSelect/MovingBox/Level3"));
    }
}
