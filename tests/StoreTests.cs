/*
 * Checks store purchases made through the store buttons and IAPManager. A purchase counts as paid
 * here only when UnityPurchasing.MakeNextPurchasePaid was called before it. A paid purchase saves
 * its key, ticks its store item and, on the menu, brings the congrats popup to y 0 and back to y
 * 10.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Store purchases, and where a paid one shows.</summary>
public class StoreTests
{
    [Fact]
    public void UnpaidPurchaseIsLoggedAndUnlocksNothing()
    {
        var game = new Session();
        // Without MakeNextPurchasePaid the purchase fails and the failure is only logged: the key,
        // the tick and the popup all stay as they were.
        var said = game.Do("click StoreButtons BuyFemaleCharacter", "wait 1");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'female_character'", said);
        Assert.Equal(0, PlayerPrefs.GetInt("FChar"));
        Assert.False(Session.Get("Store_Panel").transform.GetChild(0).GetChild(0).gameObject.activeSelf);
        Assert.Equal(10f, Session.Get("Congrats_popup").transform.position.y);
    }

    [Fact]
    public void PaidPurchasesSaveTickAndShowTheCongratsForTwoSeconds()
    {
        var game = new Session();
        string[] buttons = { "BuyFemaleCharacter", "BuyGirlTattoos", "BuyBoyTattoos", "BuyNoAds" };
        string[] keys = { "FChar", "FTato", "MTato", "NoAds" };
        // Button, key and store-item child share index i. The popup is at y 0 one second after the
        // click and back at y 10 after 1.6 more seconds.
        for (int i = 0; i < 4; i++)
        {
            UnityPurchasing.MakeNextPurchasePaid();
            game.Do("click StoreButtons " + buttons[i], "wait 1");
            Assert.Equal(1, PlayerPrefs.GetInt(keys[i]));
            Assert.True(Session.Get("Store_Panel").transform.GetChild(i).GetChild(0).gameObject.activeSelf);
            Assert.Equal(0f, Session.Get("Congrats_popup").transform.position.y);
            game.Do("wait 1.6");
            Assert.Equal(10f, Session.Get("Congrats_popup").transform.position.y);
        }
    }

    [Fact]
    public void ProcessPurchaseLogsAnUnknownProduct()
    {
        // An id that matches none of the store's products still returns Complete, and only a log
        // line reports it.
        var args = new PurchaseEventArgs { purchasedProduct = new Product { definition = new ProductDefinition { id = "gems" } } };
        var game = new Session();
        Assert.Equal(PurchaseProcessingResult.Complete, IAPManager.Instance.ProcessPurchase(args));
        Assert.Contains("ProcessPurchase: FAIL. Unrecognized product: 'gems'", game.Output);
    }

    [Fact]
    public void PaidPurchaseOutsideItsScenesIsSavedAndShownOnlyLater()
    {
        var game = new Session(() => PlayerPrefs.SetInt("MChar", 1));
        game.Do("click MainScript PlayB", "click SelectionScript CharacterPressed 1", "click SelectionScript NextButtonAction");
        // Purchases made from the parts screen are saved without raising an exception and leave
        // the popup at y 10. The girl's lock is hidden once BackButton returns to character
        // selection.
        UnityPurchasing.MakeNextPurchasePaid();
        IAPManager.Instance.BuyFemaleCharacter();
        UnityPurchasing.MakeNextPurchasePaid();
        IAPManager.Instance.BuyMaleTattoos();
        var said = game.Do("wait 1");
        Assert.DoesNotContain("Exception", said);
        Assert.Equal(1, PlayerPrefs.GetInt("FChar"));
        Assert.Equal(1, PlayerPrefs.GetInt("MTato"));
        Assert.Equal(10f, Session.Get("Congrats_popup").transform.position.y);
        game.Do("click PartsScript BackButton");
        Assert.False(Session.Shown("girl_Lock"));
    }
}
