/*
 * Checks the character selection screen by clicking SelectionScript in a new session, then reading
 * the saved unlocks, GameManager's chosen character and which markers are showing. Character 2
 * unlocks through a rewarded video and character 3 through a paid purchase, and each unlock is
 * saved under its own PlayerPrefs key. Tests set those keys before start to stand for earlier
 * visits. Switches on the video and purchase classes decide whether the video is watched to the
 * end and whether the next purchase is paid.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The character screen, its unlocks and its navigation.</summary>
public class CharacterTests
{
    /// <summary>
    /// PlayB on the main menu leads to the character screen; beforeStart runs first, so prefs or
    /// reachability set there are in effect when the screen opens.
    /// </summary>
    static Session OnCharacterScreen(System.Action beforeStart = null)
    {
        var game = new Session(beforeStart);
        game.Do("click MainScript PlayB");
        return game;
    }

    [Fact]
    public void PickingAnOpenCharacterMarksAndChoosesIt()
    {
        var game = OnCharacterScreen();
        // Choosing character 1 hides its shadow, moves the star particles to x -1 and reveals
        // NextButton.
        game.Do("click SelectionScript CharacterPressed 1");
        Assert.False(Session.Shown("Shadows1"));
        Assert.True(Session.Shown("StarParticles"));
        Assert.Equal(-1f, Session.Get("StarParticles").transform.position.x);
        Assert.True(Session.Shown("NextButton"));
        Assert.Equal(1, GameManager.Instance.Character);
        // Choosing 0 next brings shadow 1 back and hides shadow 0.
        game.Do("click SelectionScript CharacterPressed 0");
        Assert.True(Session.Shown("Shadows1"));
        Assert.False(Session.Shown("Shadows0"));
        Assert.Equal(0, GameManager.Instance.Character);
    }

    [Fact]
    public void RewardedVideoUnlocksCharacter2()
    {
        var game = OnCharacterScreen();
        // Pressing the locked character 2 plays the video. Within half a second the reward saves
        // MChar, hides rev_Vdo and shows MaleUnlocked, and a second press then selects the
        // character.
        var said = game.Do("click SelectionScript CharacterPressed 2", "wait 0.5");
        Assert.Contains("[ads] rewarded video rewarded-id shown", said);
        Assert.Equal(1, PlayerPrefs.GetInt("MChar"));
        Assert.False(Session.Shown("rev_Vdo"));
        Assert.True(Session.Shown("MaleUnlocked"));
        game.Do("click SelectionScript CharacterPressed 2");
        Assert.Equal(2, GameManager.Instance.Character);
    }

    [Fact]
    public void VideoClosedEarlyGivesNoReward()
    {
        var game = OnCharacterScreen();
        // With PlayerClosesEarly set, the video ends without its reward, so MChar stays 0 and the
        // lock marker stays.
        RewardBasedVideoAd.PlayerClosesEarly = true;
        game.Do("click SelectionScript CharacterPressed 2", "wait 0.5");
        Assert.Equal(0, PlayerPrefs.GetInt("MChar"));
        Assert.True(Session.Shown("rev_Vdo"));
    }

    [Fact]
    public void NoVideoLoadedShowsAdNotAvailable()
    {
        // Offline before start, no video loads, so the press shows AdNotAvailable and clears the
        // pending SelectionFlag.
        var game = OnCharacterScreen(() => Application.internetReachability = NetworkReachability.NotReachable);
        game.Do("click SelectionScript CharacterPressed 2", "wait 0.5");
        Assert.True(Session.Shown("AdNotAvailable"));
        Assert.False(GameManager.Instance.SelectionFlag);
        Assert.Equal(0, PlayerPrefs.GetInt("MChar"));
    }

    [Fact]
    public void Character3UnlocksOnlyThroughAPaidPurchase()
    {
        var game = OnCharacterScreen();
        // An unpaid purchase leaves girl_Lock showing and the character unchanged at 0.
        game.Do("click SelectionScript CharacterPressed 3");
        Assert.True(Session.Shown("girl_Lock"));
        Assert.Equal(0, GameManager.Instance.Character);
        // MakeNextPurchasePaid makes the next purchase succeed, which saves FChar, hides the lock
        // and shows FemaleUnlocked.
        UnityPurchasing.MakeNextPurchasePaid();
        game.Do("click SelectionScript CharacterPressed 3");
        Assert.Equal(1, PlayerPrefs.GetInt("FChar"));
        Assert.False(Session.Shown("girl_Lock"));
        Assert.True(Session.Shown("FemaleUnlocked"));
        game.Do("click SelectionScript CharacterPressed 3");
        Assert.Equal(3, GameManager.Instance.Character);
    }

    [Fact]
    public void LockedCharactersStayLockedUntilSaved()
    {
        OnCharacterScreen();
        Assert.True(Session.Shown("rev_Vdo"));
        Assert.True(Session.Shown("girl_Lock"));
        // A second session with both keys saved opens with both lock markers hidden.
        OnCharacterScreen(() =>
        {
            PlayerPrefs.SetInt("MChar", 1);
            PlayerPrefs.SetInt("FChar", 1);
        });
        Assert.False(Session.Shown("rev_Vdo"));
        Assert.False(Session.Shown("girl_Lock"));
    }

    [Fact]
    public void NavigationAndTheInterstitialOnlyWhenNotFromTheMenu()
    {
        var game = OnCharacterScreen();
        // Coming from the main menu, no scene 1 interstitial is requested.
        Assert.DoesNotContain("AdRequested_Scene_1", game.Output);
        game.Do("click SelectionScript BackButton");
        Assert.True(Session.Shown("Back_popup"));
        game.Do("click SelectionScript ClosePopUp");
        Assert.False(Session.Shown("Back_popup"));
        game.Do("click SelectionScript CharacterPressed 0");
        Assert.Contains("[scene] 2 PartsSelection", game.Do("click SelectionScript NextButtonAction"));
        // Returning to scene 1 from the parts screen does request the scene 1 interstitial, and
        // PreviousScene then goes to scene 0.
        var back = game.Do("click PartsScript BackButton");
        Assert.Contains("[scene] 1 CharacterSelection", back);
        Assert.Contains("[analytics] AdRequested_Scene_1", back);
        Assert.Contains("[scene] 0 MainMenu", game.Do("click SelectionScript PreviousScene"));
    }

    [Fact]
    public void RewardConsumesOnlyTheFirstPendingFlag()
    {
        OnCharacterScreen();
        // With two flags pending, BoughtMaleCharacter grants only the first: MChar is saved, ArmP
        // is not, and ArmBodyFlag stays set for a later reward.
        GameManager.Instance.SelectionFlag = true;
        GameManager.Instance.ArmBodyFlag = true;
        GameManager.Instance.BoughtMaleCharacter();
        Assert.Equal(1, PlayerPrefs.GetInt("MChar"));
        Assert.Equal(0, PlayerPrefs.GetInt("ArmP"));
        Assert.True(GameManager.Instance.ArmBodyFlag);
    }
}
