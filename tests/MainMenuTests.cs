/*
 * Each test drives a fresh game through text commands and checks the printed log and object states
 * of the start screen: the loading bar and first ads, the no-ads setting, play, exit, store links,
 * the store panel, purchase ticks, the swinging badge and restore. A new Session resets all game
 * statics, so settings from an earlier test never carry over. Settings the start code must see are
 * set in the callback, which runs before the host starts.
 */
using UnityEngine;
using Xunit;

/// <summary>Start, main menu, store panel, swing, restore.</summary>
public class MainMenuTests
{
    [Fact]
    public void StartGrowsTheLoadingBarThenStartsTheAds()
    {
        var game = new Session();
        Assert.Contains("[scene] 0 MainMenu", game.Output);
        Assert.Contains("[analytics] MainMenuScene", game.Output);
        Assert.Contains("[analytics] AdRequested_Scene_0", game.Output);
        // At 1.5 seconds the bar's x scale is 0.5 when both values are rounded to one decimal
        // place. After 3.1 seconds in all, the loading object is hidden and both startup ads have
        // been reported.
        game.Do("wait 1.5");
        Assert.Equal(0.5f, Session.Get("Bar").transform.localScale.x, 1);
        Assert.True(Session.Shown("Loading"));
        game.Do("wait 1.6");
        Assert.False(Session.Shown("Loading"));
        Assert.Contains("[ads] banner banner-id loaded", game.Output);
        Assert.Contains("[ads] interstitial interstitial-id shown", game.Output);
    }

    [Fact]
    public void NoAdsBoughtKeepsTheStartupBannerAndInterstitialAway()
    {
        // The flag is saved in the callback because it must be in place when the host's start
        // runs.
        var game = new Session(() => PlayerPrefs.SetInt("NoAds", 1));
        game.Do("wait 2");
        Assert.DoesNotContain("BannerReqested", game.Output);
        Assert.DoesNotContain("[ads] interstitial interstitial-id shown", game.Output);
    }

    [Fact]
    public void PlayShowsTheStarsThenLoadsTheCharacterScreen()
    {
        var game = new Session();
        // Do returns only what these commands printed. The scene therefore must not load on the
        // click itself, but within the following second.
        Assert.DoesNotContain("[scene] 1", game.Do("click MainScript LevelSelection"));
        Assert.True(Session.Shown("StarParticles"));
        Assert.Contains("[scene] 1 CharacterSelection", game.Do("wait 1"));
    }

    [Fact]
    public void EscapeOpensTheExitMenuWhichClosesOrQuits()
    {
        var game = new Session();
        game.Do("key Escape");
        Assert.True(Session.Shown("ExitMenu"));
        game.Do("click MainScript ExitPanel");
        Assert.False(Session.Shown("ExitMenu"));
        // The menu was closed above, so Escape must open it again before Exit is clicked.
        game.Do("key Escape");
        Assert.Contains("[quit]", game.Do("click MainScript Exit"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RateUsAndMoreFunOpenTheStoreAddresses()
    {
        var game = new Session();
        var rate = game.Do("click MainScript RateUs");
        Assert.Contains("[url] market://details?id=com.example.tattoo", rate);
        Assert.Contains("[analytics] RateUsBtnPressed", rate);
        var more = game.Do("click MainScript MoreFun");
        Assert.Contains("[url] market://search?q=NorbeVio&c=apps", more);
        Assert.Contains("[analytics] MoreFunBtnPressed", more);
    }

    [Fact]
    public void StorePanelSlidesInAndOut()
    {
        var game = new Session();
        // Each move finishes within one second: shown puts the panel at y 0, and hidden puts it
        // back at y 10.
        game.Do("click MainScript ShowStorePanel", "wait 1");
        Assert.Equal(0f, Session.Get("Store_Panel").transform.position.y);
        game.Do("click MainScript HideStorePanel", "wait 1");
        Assert.Equal(10f, Session.Get("Store_Panel").transform.position.y);
    }

    [Fact]
    public void TicksAtStartShowWhatWasBought()
    {
        new Session(() =>
        {
            PlayerPrefs.SetInt("FChar", 1);
            PlayerPrefs.SetInt("MTato", 1);
        });
        // The panel's first four children are the store items in the order FChar, FTato, MTato,
        // NoAds, and each holds its tick as its first child. The two saved keys therefore light
        // ticks 0 and 2.
        var items = Session.Get("Store_Panel").transform;
        bool[] ticks = new bool[4];
        for (int i = 0; i < 4; i++) ticks[i] = items.GetChild(i).GetChild(0).gameObject.activeSelf;
        Assert.Equal(new[] { true, false, true, false }, ticks);
    }

    [Fact]
    public void BadgeSwingsBetweenMinusAndPlus25Degrees()
    {
        var game = new Session();
        // Angles are rounded to whole degrees. The checks at 0.68, 1.38 and 2.08 seconds alternate
        // between the ends, so one swing across takes about 0.7 seconds.
        game.Do("wait 0.68");
        Assert.Equal(-25f, Session.Get("Badge").transform.localEulerAngles.z, 0);
        game.Do("wait 0.7");
        Assert.Equal(25f, Session.Get("Badge").transform.localEulerAngles.z, 0);
        game.Do("wait 0.7");
        Assert.Equal(-25f, Session.Get("Badge").transform.localEulerAngles.z, 0);
    }

    [Fact]
    public void RestoreAsksTheStoreOnApplePlatformsOnly()
    {
        var game = new Session();
        Assert.DoesNotContain("[store]", game.Do("click IAPManager RestorePurchases"));
        // Platform is a static that each new Session resets, so this setting affects only this
        // test. With nothing bought, the store reports that there is nothing to restore.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Contains("[store] restore: nothing to restore", game.Do("click IAPManager RestorePurchases"));
    }
}
