/*
 * Gives UI buttons parameterless methods that forward to the IAPManager singleton, which starts a
 * store purchase only once purchasing is initialized and the product is available.
 */
using UnityEngine;

public class IAPModel : MonoBehaviour
{
    public void BuyFemaleCharacter()
    {
        IAPManager.Instance.BuyFemaleCharacter();
    }

	public void BuyGirlTattoos()
	{
        IAPManager.Instance.BuyFemaleTattoos();
	}

    public void BuyBoyTattoos()
    {
        IAPManager.Instance.BuyMaleTattoos();
    }

    public void BuyNoAds()
    {
        IAPManager.Instance.BuyNoAds();
    }
}
