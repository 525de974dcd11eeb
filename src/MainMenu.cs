/*
 * Runs the main menu. On entry it may call RALNELOR.Instance.ShowInterstitial, then marks owned
 * store items from PlayerPrefs flags. It shows and hides the store panel and a purchase popup by
 * swapping which of their moveTo and moveToNew components is enabled. PlayB sets
 * GameManager.Instance.Home to 1 before loading scene 1, so every later visit to this scene takes
 * the interstitial branch unless the NoAds flag is 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject ExitMenu;
    public GameObject Store_Panel;
    public GameObject Congrats_popup;
    // Start is called before the first frame update
    void Start()
    {
        if (GameManager.Instance.Home == 1 && PlayerPrefs.GetInt("NoAds") != 1)
        {
            GameManager.Instance.isFromMain = true;
            RALNELOR.Instance.ShowInterstitial ("0");
		}
		
        RALNELOR.Instance.LogEvent("MainMenuScene");
        // Store_Panel children 0 to 3 must stay in the order of the keys FChar, FTato, MTato,
        // NoAds. Each child's first child is shown when its key equals 1; a missing key reads as
        // 0, so nothing is shown for it.
        if (PlayerPrefs.GetInt("FChar") == 1)
        {
            Store_Panel.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("FTato") == 1)
        {
            Store_Panel.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("MTato") == 1)
        {
            Store_Panel.transform.GetChild(2).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("NoAds") == 1)
        {
            Store_Panel.transform.GetChild(3).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void PlayB()
    {
        GameManager.Instance.Home = 1;
        SceneManager.LoadScene(1);
    }

    public void LevelSelection()
    {
        StarParticles.SetActive(true);
        // PlayB is called by name after 1 second so the star particles get time to play; renaming
        // PlayB breaks this without any compile error.
        Invoke("PlayB", 1.0f);
    }

    // Update is called once per frame
    void Update()
    {
        // ExitMenu may be left unassigned, in which case Escape does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ExitMenu != null)
            {
                ExitMenu.SetActive(true);
            }
        }
    }

    public void ExitPanel()
    {
        // Forces the time scale back to 1, whatever it was while the exit panel was open.
        Time.timeScale = 1f;
        ExitMenu.SetActive(false);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void RateUs()
    {
        Application.OpenURL(RALNELOR.Instance.ShowRateUs());
    }
    public void MoreFun()
    {
        Application.OpenURL(RALNELOR.Instance.ShowMoreFun());
    }

    public void ShowStorePanel()
    {
        // Exactly one of the two movers should be enabled at a time: moveToNew on shows the panel,
        // and HideStorePanel reverses the pair.
        Store_Panel.GetComponent<moveTo>().enabled = false;
        Store_Panel.GetComponent<moveToNew>().enabled = true;
    }

    public void HideStorePanel()
    {
        Store_Panel.GetComponent<moveToNew>().enabled = false;
        Store_Panel.GetComponent<moveTo>().enabled = true;
    }

    public void ShowCongrats_popup()
    {
        // Repeats the ownership marking from Start, so flags set after the scene loaded are shown
        // before the popup slides in. HideCongrats_popup then runs by name 2 seconds later.
        if (PlayerPrefs.GetInt("FChar") == 1)
        {
            Store_Panel.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("FTato") == 1)
        {
            Store_Panel.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("MTato") == 1)
        {
            Store_Panel.transform.GetChild(2).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("NoAds") == 1)
        {
            Store_Panel.transform.GetChild(3).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        Congrats_popup.GetComponent<moveTo>().enabled = false;
        Congrats_popup.GetComponent<moveToNew>().enabled = true;
        Invoke("HideCongrats_popup", 2.0f);
    }

    public void HideCongrats_popup()
    {
        Congrats_popup.GetComponent<moveToNew>().enabled = false;
        Congrats_popup.GetComponent<moveTo>().enabled = true;
    }
}
