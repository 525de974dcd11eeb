/*
 * Plays the tattoo scene with a girl's arm part or a boy's body part and checks each stage through
 * positions, bar fills and which objects are showing. A drag names a tool, a point to drop it at
 * and, for wipes, a third number; wait lets tweens and timers run; click calls TattooScript
 * methods. Preparation follows a fixed order: povidone, cotton wipe, injection, then spray and
 * tissue twice, which reveals the draw button. After that a tattoo is chosen, drawn over five end
 * points and photographed. GameManager's part counters decide whether the photo frame offers the
 * next body part or the next customer.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Skin preparation, tattoo choice, tattoo machine, photo and done.</summary>
public class CleaningTests
{
    /// <summary>In the cleaning scene with the girl's part 1 or the first boy's part 2.</summary>
    static Session InCleaningScene(bool girl = true, System.Action beforeStart = null)
    {
        // OnPartsScreen takes 0 for the girl and 1 for the boy; choosing the part and pressing
        // next enters the cleaning scene.
        var game = PartsTests.OnPartsScreen(girl ? 0 : 1, beforeStart);
        game.Do(girl ? "click PartsScript GirlArmFunc 1" : "click PartsScript BoyBodyFunc 2", "click PartsScript NextButtonAction");
        return game;
    }

    /// <summary>
    /// The fill is the first child's vertical scale; with five end points each adds 0.2, so four
    /// read 0.8.
    /// </summary>
    static float Fill(string bar) => Session.Get(bar).transform.GetChild(0).localScale.y;

    static Vector3 At(string name) => Session.Get(name).transform.position;

    [Fact]
    public void SkinIsPreparedStepByStep()
    {
        var game = InCleaningScene();
        Assert.True(Session.Shown("Part1"));
        // Cotton can't be pressed before the povidone is applied, and the refusal is logged.
        Assert.Contains("[host] Cotton cannot be pressed", game.Do("drag Cotton 0 1"));
        // Dropping the bottle at (0, -4) applies the povidone and shows the stain, whose alpha
        // reaches 1 within five seconds.
        game.Do("drag PovidoneBottel 0 -4");
        Assert.True(Session.Shown("CottonStain"));
        game.Do("wait 5");
        Assert.Equal(1f, Session.Get("CottonStain").GetComponent<tk2dSprite>().color.a, 2);
        // A wipe of 210 fills the bar, after which the injection moves in to x 0.2.
        game.Do("drag Cotton 0 1 210", "wait 1.5");
        Assert.Equal(0.2f, At("Injection").x, 2);
        // The injection empties its plunger to zero scale and brings the spray bottle to x 0.
        game.Do("drag Injection 0 1", "wait 2.5");
        Assert.Equal(0f, Session.Get("Plunger").transform.localScale.y);
        Assert.Equal(0f, At("SprayBottel").x);
        // After the first spray and tissue round the spray bottle is back at x 0 and the draw
        // button is still hidden; the second round reveals the button and hides the spray effect.
        game.Do("drag SprayBottel 0 1", "wait 6.5");
        Assert.Equal(1f, Session.Get("SprayEffect").GetComponent<tk2dSprite>().color.a);
        Assert.Equal(-0.01f, At("Tissue").x, 2);
        game.Do("drag Tissue 0 1 210", "wait 1.5");
        Assert.Equal(0f, At("SprayBottel").x);
        Assert.False(Session.Shown("TattooDrawButton"));
        game.Do("drag SprayBottel 0 1", "wait 6.5", "drag Tissue 0 1 210", "wait 1");
        Assert.True(Session.Shown("TattooDrawButton"));
        Assert.False(Session.Shown("SprayEffect"));
    }

    [Fact]
    public void ToolsLetGoEarlyGoBackToTheirRestPlaces()
    {
        var game = InCleaningScene();
        // Dropped at (3, 3), away from its target, the bottle is put back at its rest position and
        // no stain appears; the cotton is put back the same way and the bar stays empty.
        game.Do("drag PovidoneBottel 3 3");
        Assert.Equal(new Vector3(-2.18f, -3.73f), At("PovidoneBottel"));
        Assert.False(Session.Shown("CottonStain"));
        game.Do("drag PovidoneBottel 0 -4", "wait 5", "drag Cotton 3 3");
        Assert.Equal(new Vector3(0, -4), At("Cotton"));
        Assert.Equal(0f, Fill("Pbar"));
    }

    [Fact]
    public void AWipeCompletesOnlyWhenItsBarIsFullAndOnlyOnce()
    {
        var game = InCleaningScene();
        // A wipe of 100 fills half the bar and does not finish the step; a second 100 completes
        // it, shows the injection and sends the cotton to x -7.
        game.Do("drag PovidoneBottel 0 -4", "wait 5", "drag Cotton 0 1 100", "wait 1");
        Assert.Equal(0.5f, Fill("Pbar"), 2);
        Assert.False(Session.Shown("Injection"));
        game.Do("drag Cotton 0 1 100", "wait 1.5");
        Assert.True(Session.Shown("Injection"));
        Assert.Equal(-7f, At("Cotton").x);
        float fill = Fill("Pbar");
        // Once the step is complete, more wiping neither adds to the bar nor moves the cotton.
        game.Do("drag Cotton 0 1 50");
        Assert.Equal(fill, Fill("Pbar"));
        Assert.Equal(-7f, At("Cotton").x);
    }

    [Fact]
    public void AnInjectionPressedAfterItIsDoneLeavesThePointHidden()
    {
        var game = InCleaningScene();
        game.Do("drag PovidoneBottel 0 -4", "wait 5", "drag Cotton 0 1 210", "wait 1.5", "drag Injection 0 1", "wait 2.5");
        // Pressing the injection again after its step is done must not show InjectionPoint again.
        game.Do("drag Injection 0 1");
        Assert.False(Session.Shown("InjectionPoint"));
    }

    [Fact]
    public void ChoosingATattooSlidesTheGridInAndBringsTheMachine()
    {
        var game = InCleaningScene();
        // For a girl's part, DesignTattoo slides the girl's grid to x -2.21 within a second and
        // sets GirlParts to 1.
        game.Do("click TattooScript DesignTattoo", "wait 1");
        Assert.Equal(-2.21f, At("GirlTattooGrid").x, 2);
        Assert.False(Session.Shown("BoyTattooGrid"));
        Assert.Equal(1, GameManager.Instance.GirlParts);
        // Choosing tattoo 3 shows it and brings the machine to x -1.43.
        game.Do("click TattooScript GirlTattoo 3", "wait 1");
        Assert.True(Session.Shown("GirlTattoo3"));
        Assert.Equal(-1.43f, At("TattooMachine").x, 2);
    }

    [Fact]
    public void ABoyPartOpensTheBoysGrid()
    {
        var game = InCleaningScene(girl: false);
        // For a boy's part the boy's grid opens instead, and BoyParts is 1.
        game.Do("click TattooScript DesignTattoo");
        Assert.True(Session.Shown("BoyTattooGrid"));
        Assert.False(Session.Shown("GirlTattooGrid"));
        Assert.Equal(1, GameManager.Instance.BoyParts);
        game.Do("click TattooScript BoyTattoo 2", "wait 1");
        Assert.True(Session.Shown("BoyTattoo2"));
        Assert.Equal(-1.43f, At("TattooMachine").x, 2);
    }

    [Fact]
    public void ALockedTattooAsksForThePurchaseAndPaidUnlocksEveryOne()
    {
        var game = InCleaningScene();
        game.Do("click TattooScript DesignTattoo");
        // Tattoo 7 is locked: an unpaid purchase is logged, the tattoo stays hidden and its cell
        // keeps the lock child at index 1 active.
        Assert.Contains("[store] purchase female_tattoos: unpaid", game.Do("click TattooScript GirlTattoo 7"));
        Assert.False(Session.Shown("GirlTattoo7"));
        Assert.True(Session.Get("7").transform.GetChild(1).gameObject.activeSelf);
        UnityPurchasing.MakeNextPurchasePaid();
        // A paid purchase saves FTato, brings the congrats popup to y 0 and clears the lock on
        // every cell in G_Content, so the next press selects tattoo 7.
        game.Do("click TattooScript GirlTattoo 7", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("FTato"));
        Assert.Equal(0f, At("Congrats_popup").y);
        var content = Session.Get("G_Content").transform;
        for (int i = 0; i < content.childCount; i++) Assert.False(content.GetChild(i).GetChild(1).gameObject.activeSelf);
        game.Do("click TattooScript GirlTattoo 7");
        Assert.True(Session.Shown("GirlTattoo7"));
    }

    [Fact]
    public void TattoosBoughtBeforeAreOpenOnTheNextVisit()
    {
        // FTato saved before start opens the locked tattoos with no purchase request.
        var game = InCleaningScene(beforeStart: () => PlayerPrefs.SetInt("FTato", 1));
        var said = game.Do("click TattooScript DesignTattoo", "click TattooScript GirlTattoo 7", "wait 1");
        Assert.DoesNotContain("[store] purchase", said);
        Assert.True(Session.Shown("GirlTattoo7"));
        Assert.Equal(-1.43f, At("TattooMachine").x, 2);
    }

    [Fact]
    public void FiveEndPointsBringTheCameraButton()
    {
        var game = InCleaningScene();
        game.Do("click TattooScript DesignTattoo", "click TattooScript GirlTattoo 1", "wait 1");
        // Four of the five end points along y 0 give 0.8, and the camera button is not shown yet.
        foreach (var x in new[] { -4, -2, 0, 2 }) game.Do("drag TattooMachine " + x + " 0");
        Assert.Equal(0.8f, Fill("PBar"), 2);
        Assert.False(Session.Shown("CameraButton"));
        // Child 8 of Part1, the last mask, is still showing after four points.
        Assert.True(Session.Get("Part1").transform.GetChild(8).gameObject.activeSelf);
        // The fifth point shows the camera button, clears IsBar and hides the masks at children 0,
        // 2, 4, 6 and 8.
        game.Do("drag TattooMachine 4 0");
        Assert.True(Session.Shown("CameraButton"));
        Assert.False(GameManager.Instance.IsBar);
        foreach (Transform mask in new[] { 0, 2, 4, 6, 8 }.Select(i => Session.Get("Part1").transform.GetChild(i)))
            Assert.False(mask.gameObject.activeSelf);
    }

    [Fact]
    public void ANewTattooMidDrawingStartsTheEndPointsAgain()
    {
        var game = InCleaningScene();
        game.Do("click TattooScript DesignTattoo", "click TattooScript GirlTattoo 1", "wait 1");
        // Choosing another tattoo after three points restarts the count, so four more points leave
        // the camera button hidden and the fifth shows it.
        foreach (var x in new[] { -4, -2, 0 }) game.Do("drag TattooMachine " + x + " 0");
        game.Do("click TattooScript GirlTattoo 2", "wait 1");
        foreach (var x in new[] { -4, -2, 0, 2 }) game.Do("drag TattooMachine " + x + " 0");
        Assert.False(Session.Shown("CameraButton"));
        game.Do("drag TattooMachine 4 0");
        Assert.True(Session.Shown("CameraButton"));
    }

    [Fact]
    public void PhotoShowsTheFrameWithNextBodyOrNextCustomer()
    {
        var game = InCleaningScene();
        game.Do("click TattooScript DesignTattoo");
        // The photo shows the frame and NextBodyButton, hides the other navigation and the grid,
        // and logs both the scene 4 interstitial request and the capture.
        var said = game.Do("click TattooScript CameraBtn");
        Assert.True(Session.Shown("frame") && Session.Shown("NextBodyButton"));
        Assert.False(Session.Shown("NextCustButton") || Session.Shown("BackBtn") || Session.Shown("GirlTattooGrid"));
        Assert.Contains("[analytics] AdRequested_Scene_4", said);
        Assert.Contains("[analytics] capturescreen", said);
        // After a second round GirlParts is 0, so the frame offers the next customer instead of
        // the next body part.
        game.Do("click TattooScript DesignTattoo", "click TattooScript CameraBtn");
        Assert.True(Session.Shown("NextCustButton"));
        Assert.False(Session.Shown("NextBodyButton"));
        Assert.Equal(0, GameManager.Instance.GirlParts);

        game = InCleaningScene(girl: false);
        // For the boy, two DesignTattoo presses before the first photo still give NextBodyButton;
        // one more round reaches NextCustButton with BoyParts at 0.
        game.Do("click TattooScript DesignTattoo", "click TattooScript DesignTattoo", "click TattooScript CameraBtn");
        Assert.True(Session.Shown("NextBodyButton"));
        game.Do("click TattooScript DesignTattoo", "click TattooScript CameraBtn");
        Assert.True(Session.Shown("NextCustButton"));
        Assert.Equal(0, GameManager.Instance.BoyParts);
    }

    [Fact]
    public void GirlsCounterComesBackAfterThreeTattoosLeftBeforeThePhoto()
    {
        var game = InCleaningScene();
        // Three DesignTattoo presses with no photo leave GirlParts at 0 and parts at 1; two more
        // presses and a photo then offer the next customer.
        game.Do("click TattooScript DesignTattoo", "click TattooScript DesignTattoo", "click TattooScript DesignTattoo");
        Assert.Equal(0, GameManager.Instance.GirlParts);
        Assert.Equal(1, GameManager.Instance.parts);
        game.Do("click TattooScript DesignTattoo", "click TattooScript DesignTattoo", "click TattooScript CameraBtn");
        Assert.True(Session.Shown("NextCustButton"));
    }

    [Fact]
    public void DonePopupLeadsToTheCharacterScreenOrHome()
    {
        var game = InCleaningScene();
        // NextCustomer and NextTattoo both open Done_PopUp; ExitPanel closes it, and Exit goes to
        // scene 1.
        game.Do("click TattooScript NextCustomer");
        Assert.True(Session.Shown("Done_PopUp"));
        game.Do("click TattooScript ExitPanel");
        Assert.False(Session.Shown("Done_PopUp"));
        game.Do("click TattooScript NextTattoo");
        Assert.True(Session.Shown("Done_PopUp"));
        Assert.Contains("[scene] 1 CharacterSelection", game.Do("click TattooScript Exit"));

        game = InCleaningScene();
        // Home followed by RateUs opens the store page, returns to scene 0 and resets Character to
        // 0.
        game.Do("click TattooScript Home");
        var said = game.Do("click TattooScript RateUs");
        Assert.Contains("[url] market://details?id=com.example.tattoo", said);
        Assert.Contains("[scene] 0 MainMenu", said);
        Assert.Equal(0, GameManager.Instance.Character);

        game = InCleaningScene();
        // BackButton opens Back_popup, ClosePopUp hides it and PreviousScene returns to scene 2.
        game.Do("click TattooScript BackButton");
        Assert.True(Session.Shown("Back_popup"));
        game.Do("click TattooScript ClosePopUp");
        Assert.False(Session.Shown("Back_popup"));
        Assert.Contains("[scene] 2 PartsSelection", game.Do("click TattooScript PreviousScene"));
    }
}
