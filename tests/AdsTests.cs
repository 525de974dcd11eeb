/*
 * Drives a game session through the ads helper's calls and checks the log lines and panels each
 * call produces. Each test builds a new Session, sometimes going offline before start, then sends
 * click and wait commands through Do. Do returns what was logged during those commands, while
 * Output holds the whole log so far. Remote and local switches on RemoteAds, RALNELOR and
 * RemoteSettings are changed between commands to choose which branch the next call takes.
 */
using UnityEngine;
using Xunit;

/// <summary>The ads helper with its custom fallbacks, and Share on Facebook.</summary>
public class AdsTests
{
    /// <summary>Past the start, with the startup interstitial shown and every ad loaded again.</summary>
    static Session Started(System.Action beforeStart = null)
    {
        // beforeStart runs before the session starts, so reachability or prefs set there are
        // already in effect for the first ad loads.
        var game = new Session(beforeStart);
        game.Do("wait 3");
        return game;
    }

    /// <summary>
    /// Reachability matters when an ad is requested, so going offline after start only affects
    /// later loads; a banner must be hidden and shown again before the fallback can appear.
    /// </summary>
    static void GoOffline() => Application.internetReachability = NetworkReachability.NotReachable;

    [Fact]
    public void BannerHidesAndComesBackWithCustomBannerWhenItFails()
    {
        var game = Started();
        game.Do("click RALNELOR HideBanner");
        // Showing after hiding requests a new banner, which loads while online, so the custom
        // banner stays hidden.
        var said = game.Do("click RALNELOR ShowBanner");
        Assert.Contains("[analytics] BannerReqested", said);
        Assert.Contains("[ads] banner banner-id loaded", said);
        Assert.False(Session.Shown("CustomBanner"));
        GoOffline();
        // Offline, the hide-and-show cycle makes the banner request fail, and the custom banner
        // takes its place.
        game.Do("click RALNELOR HideBanner", "click RALNELOR ShowBanner");
        Assert.True(Session.Shown("CustomBanner"));
        // HideAllBanner also removes the custom banner.
        game.Do("click RALNELOR HideAllBanner");
        Assert.False(Session.Shown("CustomBanner"));
    }

    [Fact]
    public void CustomBannerOnlyWhenEnabledAndSwitchedOn()
    {
        var game = Started();
        GoOffline();
        // The fallback needs both the remote isBannerOn switch and the local EnableCustomBanner
        // flag; with either one off it stays hidden even though the load fails.
        RemoteAds.Instance.isBannerOn = false;
        game.Do("click RALNELOR HideBanner", "click RALNELOR ShowBanner");
        Assert.False(Session.Shown("CustomBanner"));
        RemoteAds.Instance.isBannerOn = true;
        RALNELOR.Instance.EnableCustomBanner = false;
        game.Do("click RALNELOR HideBanner", "click RALNELOR ShowBanner");
        Assert.False(Session.Shown("CustomBanner"));
    }

    [Fact]
    public void RemoteValuePicksInterstitialCrossPromoOrNothingBehindTheOverlay()
    {
        var game = Started();
        // Scene 0's remote value picks the normal interstitial, and LoadingPanel covers the screen
        // until the ad shows about a second later.
        game.Do("click RALNELOR ShowInterstitial 0");
        Assert.True(Session.Shown("LoadingPanel"));
        Assert.Contains("[ads] interstitial interstitial-id shown", game.Do("wait 1"));
        Assert.False(Session.Shown("LoadingPanel"));
        Assert.Contains("[analytics] AdShown_Scene_0", game.Output);
        // Scene 1's value picks the cross-promo unit instead.
        Assert.Contains("[ads] interstitial cross-promo-id shown", game.Do("click RALNELOR ShowInterstitial 1", "wait 1"));
        // A remote value of 0 means no ad: nothing is requested and the overlay never appears.
        RemoteSettings.SetInt("Ad_scene_1", 0);
        var none = game.Do("click RALNELOR ShowInterstitial 1", "wait 1");
        Assert.DoesNotContain("AdRequested", none);
        Assert.False(Session.Shown("LoadingPanel"));
    }

    [Fact]
    public void CrossPromotionAlwaysShowsTheCrossPromo()
    {
        var game = Started();
        // Scene 7's value is 0, which would give ShowInterstitial no ad, yet ShowCrossPromotion
        // still shows the cross-promo unit and logs the scene number.
        RemoteSettings.SetInt("Ad_scene_7", 0);
        var said = game.Do("click RALNELOR ShowCrossPromotion 7", "wait 1");
        Assert.Contains("[ads] interstitial cross-promo-id shown", said);
        Assert.Contains("[analytics] AdShown_Scene_7", said);
    }

    [Fact]
    public void CustomCrossPromoWhenNoAdIsLoadedAndItIsSwitchedOn()
    {
        var game = Started();
        GoOffline();
        game.Do("click RALNELOR ShowInterstitial 0", "wait 1");
        RemoteAds.Instance.isCpOn = false;
        game.Do("click RALNELOR ShowInterstitial 0", "wait 1");
        Assert.False(Session.Shown("CustomCP"));
        RemoteAds.Instance.isCpOn = true;
        // With isCpOn back on and no ad loaded, the custom cross-promo appears and nothing is
        // logged as shown.
        var said = game.Do("click RALNELOR ShowInterstitial 0", "wait 1");
        Assert.DoesNotContain("shown", said);
        Assert.True(Session.Shown("CustomCP"));
        // The overlay is gone two seconds later.
        game.Do("wait 2");
        Assert.False(Session.Shown("LoadingPanel"));
    }

    [Fact]
    public void OfflineAtStartTurnsEveryCustomFallbackOff()
    {
        // Going offline before start makes the first banner load fail, and all three custom flags
        // end up off, so even ShowCustomMoreFun shows no icon.
        var game = Started(GoOffline);
        Assert.Contains("[ads] banner banner-id failed to load", game.Output);
        Assert.False(Session.Shown("CustomBanner"));
        Assert.False(RALNELOR.Instance.EnableCustomCP || RALNELOR.Instance.EnableCustomBanner || RALNELOR.Instance.EnableCustomIcon);
        game.Do("click RALNELOR ShowCustomMoreFun");
        Assert.False(Session.Shown("CustomIcon"));
    }

    [Fact]
    public void RewardedVideoAndTheMoreFunIcon()
    {
        var game = Started();
        GameManager.Instance.SelectionFlag = true;
        // One call shows the video, logs it and loads the next one, so all three lines come back
        // from the same Do.
        var said = game.Do("click RALNELOR ShowRewardBasedVideo");
        Assert.Contains("[ads] rewarded video rewarded-id shown", said);
        Assert.Contains("[analytics] RewardedAdShown", said);
        Assert.Contains("[ads] rewarded video rewarded-id loaded", said);
        game.Do("click RALNELOR ShowCustomMoreFun");
        Assert.True(Session.Shown("CustomIcon"));
        game.Do("click RALNELOR HideCustomMoreFun");
        Assert.False(Session.Shown("CustomIcon"));
    }

    [Fact]
    public void HideAdsStopsTheBannerAndTheVideo()
    {
        var game = Started();
        // With isHideAds set, neither the banner call nor the video call reaches the ads layer, so
        // no [ads] line is logged.
        RALNELOR.Instance.isHideAds = true;
        game.Do("click RALNELOR HideBanner");
        var said = game.Do("click RALNELOR ShowBanner", "click RALNELOR ShowRewardBasedVideo");
        Assert.DoesNotContain("[ads]", said);
    }

    [Fact]
    public void MoreFunAddressOfEachAccount()
    {
        // A constructed session is enough, because ShowMoreFun only returns an address and no time
        // has to pass.
        new Session();
        string[] addresses =
        {
            "market://search?q=taldefen&c=apps",
            "market://search?q=NorbeVio&c=apps",
            "market://search?q=SYNELIO+3D+Studio+-+Free+Action+and+Simulator+Games&c=apps",
            "market://search?q=Example+Kids+Studio&c=apps",
        };
        // Each of the four GameAccount values, 0 to 3, maps to its own search address.
        for (int i = 0; i < 4; i++)
        {
            RALNELOR.Instance.gameAccount = (GameAccount)i;
            Assert.Equal(addresses[i], RALNELOR.Instance.ShowMoreFun());
        }
    }

    [Fact]
    public void RateUsFrequencyIsRemoteWithDefault4()
    {
        new Session();
        // Without the remote key the frequency is 4; after the key is set, the next call returns
        // the new value.
        Assert.Equal(4, RALNELOR.Instance.getRateUsFrequency());
        RemoteSettings.SetInt("ShowRateUsAfterTimes", 2);
        Assert.Equal(2, RALNELOR.Instance.getRateUsFrequency());
    }

    [Fact]
    public void ShareLogsInFirstWhenLoggedOutThenSharesAtOnce()
    {
        var game = new Session();
        // Logged out, the first share logs in and then shares the store page; the check compares
        // the positions of the two log lines.
        var first = game.Do("click RALNELOR ShareOnFacebook");
        Assert.Contains("[facebook] logged in", first);
        Assert.True(first.IndexOf("[facebook] logged in") < first.IndexOf("[facebook] shared https://play.google.com/store/apps/details?id="));
        // The login lasts for the session, so the second share goes straight to sharing.
        var second = game.Do("click RALNELOR ShareOnFacebook");
        Assert.DoesNotContain("logged in", second);
        Assert.Contains("[facebook] shared", second);
    }
}
