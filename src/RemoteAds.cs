using UnityEngine;

/// <summary>
/// The game's own promotions that RALNELOR falls back on: the loading overlay, the custom banner,
/// the custom cross-promo and the more-fun icon, each a panel object. It sits on RALNELOR's object,
/// so it is kept across scenes; the first instance stays, as with RALNELOR.
/// </summary>
public class RemoteAds : MonoBehaviour
{
    public static RemoteAds Instance;

    // Whether the custom cross-promo and the custom banner are switched on.
    public bool isCpOn = false;
    public bool isBannerOn = false;

    public GameObject LoadingPanel;
    public GameObject CustomBanner;
    public GameObject CustomCP;
    public GameObject CustomIcon;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// The overlay takes itself down after a short wait, so that a scene whose ad is not shown is
    /// not left behind it.
    /// </summary>
    public void ShowLoading()
    {
        LoadingPanel.SetActive(true);
        Invoke("HideLoading", 2.0f);
    }

    public void HideLoading()
    {
        LoadingPanel.SetActive(false);
    }

    public void ShowCustomBanner()
    {
        CustomBanner.SetActive(true);
    }

    public void HideCustomBanner()
    {
        CustomBanner.SetActive(false);
    }

    public void ShowCustomCP()
    {
        CustomCP.SetActive(true);
    }

    public void ShowCustomIcon()
    {
        CustomIcon.SetActive(true);
    }

    public void HideCustomIcon()
    {
        CustomIcon.SetActive(false);
    }
}
