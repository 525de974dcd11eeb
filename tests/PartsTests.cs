/*
 * Checks the body-part screen reached after character selection: which part group each character
 * shows, and how choosing a part moves stars and ticks and sets GameManager.parts. It also covers
 * how a rewarded video unlocks the boy's arm and back, and how the back and next buttons leave the
 * screen. OnPartsScreen builds each test's starting point by saving the needed unlocks before
 * start and then playing the same three clicks a player would.
 */
using UnityEngine;
using Xunit;

/// <summary>The body-part screen, its video unlocks and its navigation.</summary>
public class PartsTests
{
    /// <summary>On the parts screen with the character picked; characters 2 and 3 are saved as
    /// unlocked.</summary>
    public static Session OnPartsScreen(int character, System.Action beforeStart = null)
    {
        // The callback runs after the session resets saved settings and before start, so the
        // caller's extra settings are added on top of the two character unlocks.
        var game = new Session(() =>
        {
            PlayerPrefs.SetInt("MChar", 1);
            PlayerPrefs.SetInt("FChar", 1);
            beforeStart?.Invoke();
        });
        game.Do("click MainScript PlayB", "click SelectionScript CharacterPressed " + character, "click SelectionScript NextButtonAction");
        return game;
    }

    [Fact]
    public void EachCharacterShowsItsOwnPartGroup()
    {
        // Group names are indexed by character number, so characters 0 and 3 get the girls' groups
        // and characters 1 and 2 the boys' groups. Each pass starts a fresh session.
        string[] groups = { "GirlsParts0", "BoysParts0", "BoysParts1", "GirlsParts1" };
        for (int character = 0; character < 4; character++)
        {
            OnPartsScreen(character);
            foreach (var group in groups) Assert.Equal(group == groups[character], Session.Shown(group));
        }
    }

    [Fact]
    public void GirlPartsSetStarsTickAndPart()
    {
        var game = OnPartsScreen(0);
        game.Do("click PartsScript GirlNeckFunc 0");
        Assert.True(Session.Shown("StarPartsGirl0") && Session.Shown("NeckTick") && Session.Shown("NextButton"));
        Assert.Equal(0, GameManager.Instance.parts);
        // Picking a second part replaces the first, so only the newest stars and tick stay shown.
        game.Do("click PartsScript GirlArmFunc 1");
        Assert.True(Session.Shown("StarPartsGirl1") && Session.Shown("GirlArmTick"));
        Assert.False(Session.Shown("StarPartsGirl0") || Session.Shown("NeckTick"));
        Assert.Equal(1, GameManager.Instance.parts);
    }

    [Fact]
    public void BoyPartsSetStarsTickAndPart()
    {
        // BackP is saved so that back button 4 picks its part directly instead of starting a
        // video.
        var game = OnPartsScreen(1, () => PlayerPrefs.SetInt("BackP", 1));
        game.Do("click PartsScript BoyBodyFunc 2");
        Assert.True(Session.Shown("StarPartsBoy0") && Session.Shown("BodyTick") && Session.Shown("NextButton"));
        Assert.Equal(2, GameManager.Instance.parts);
        game.Do("click PartsScript BoyArmFunc 3");
        Assert.True(Session.Shown("StarPartsBoy1") && Session.Shown("ArmTick"));
        Assert.Equal(3, GameManager.Instance.parts);
        game.Do("click PartsScript BoyBodyBackFunc 4");
        Assert.True(Session.Shown("StarPartsBoy2") && Session.Shown("BodyBackTick"));
        Assert.False(Session.Shown("ArmTick") || Session.Shown("BodyTick"));
        Assert.Equal(4, GameManager.Instance.parts);
    }

    [Fact]
    public void RewardedVideoUnlocksTheBoysArmAndBack()
    {
        var game = OnPartsScreen(2);
        // Pressing the locked arm button starts a rewarded video. After 0.5 seconds the unlock is
        // saved, button 6 is enabled and its video overlay is hidden, and a second press then
        // picks part 6.
        game.Do("click PartsScript BoyArmFunc 6", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("ArmP"));
        Assert.True(Session.Get("6").GetComponent<tk2dButton>().enabled);
        Assert.False(Session.Shown("rev_Vdo_Arm"));
        Assert.True(Session.Shown("Unlocked"));
        game.Do("click PartsScript BoyArmFunc 6");
        Assert.Equal(6, GameManager.Instance.parts);

        // A new session resets ArmP and BackP, so the back unlock starts from the locked state.
        game = OnPartsScreen(1);
        game.Do("click PartsScript BoyBodyBackFunc 4", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("BackP"));
        Assert.True(Session.Get("4").GetComponent<tk2dButton>().enabled);
        Assert.False(Session.Shown("rev_Vdo_Back"));
    }

    [Fact]
    public void SavedPartUnlocksCanBePressedOnTheNextVisit()
    {
        OnPartsScreen(1, () => { PlayerPrefs.SetInt("ArmP", 1); PlayerPrefs.SetInt("BackP", 1); });
        Assert.False(Session.Shown("rev_Vdo_Arm") || Session.Shown("rev_Vdo_Back"));
        Assert.True(Session.Get("4").GetComponent<tk2dButton>().enabled);
        Assert.True(Session.Get("6").GetComponent<tk2dButton>().enabled);
    }

    [Fact]
    public void NoVideoLoadedShowsAdNotAvailableAndClearsBothPartFlags()
    {
        var game = OnPartsScreen(1, () => Application.internetReachability = NetworkReachability.NotReachable);
        // The arm flag is raised by hand to show that a missing video clears both flags, not only
        // the one for the part that was pressed.
        GameManager.Instance.ArmBodyFlag = true;
        game.Do("click PartsScript BoyBodyBackFunc 4", "wait 0.5");
        Assert.True(Session.Shown("AdNotAvailable"));
        Assert.False(GameManager.Instance.ArmBodyFlag || GameManager.Instance.BackBodyFlag);
        Assert.Equal(0, PlayerPrefs.GetInt("BackP"));
        Assert.True(Session.Shown("rev_Vdo_Back"));
    }

    [Fact]
    public void ArmFlagIsConsumedBeforeTheBackFlag()
    {
        OnPartsScreen(1);
        // With both flags set, one reward unlocks only the arm and leaves the back flag raised for
        // a later reward.
        GameManager.Instance.ArmBodyFlag = true;
        GameManager.Instance.BackBodyFlag = true;
        GameManager.Instance.BoughtMaleCharacter();
        Assert.Equal(1, PlayerPrefs.GetInt("ArmP"));
        Assert.Equal(0, PlayerPrefs.GetInt("BackP"));
        Assert.True(GameManager.Instance.BackBodyFlag);
    }

    [Fact]
    public void NavigationAndBackResetsTheCharacter()
    {
        var game = OnPartsScreen(2);
        game.Do("click PartsScript ShowBackButton");
        Assert.True(Session.Shown("Back_popup"));
        game.Do("click PartsScript ClosePopUp");
        Assert.False(Session.Shown("Back_popup"));
        // Going back loads scene 1 and resets the chosen character to 0. A new choice is therefore
        // needed before a part and Next lead to scene 3.
        Assert.Contains("[scene] 1 CharacterSelection", game.Do("click PartsScript BackButton"));
        Assert.Equal(0, GameManager.Instance.Character);
        game.Do("click SelectionScript CharacterPressed 1", "click SelectionScript NextButtonAction", "click PartsScript BoyBodyFunc 2");
        Assert.Contains("[scene] 3 CleaningScene", game.Do("click PartsScript NextButtonAction"));
    }
}
