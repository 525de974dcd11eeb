/*
 * Drives the character picker. On load it may show an interstitial and log an event, then hides
 * the lock overlays of characters already unlocked in PlayerPrefs. Presses on the four characters
 * go to CharacterPressed. It treats an active rev_Vdo or girl_Lock as still locked and asks for a
 * rewarded video or a purchase; otherwise it marks the pick and stores its index in
 * GameManager.Instance.Character. The unlock methods are called from outside to hide those
 * overlays, so a later press selects the character instead of buying it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterSelection : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject NextButton;
    public GameObject rev_Vdo;
    public GameObject girl_Lock;
    public GameObject Congrats_popup;
    public GameObject Back_popup;
    public GameObject[] Shadows;
    /// <summary>
    /// Index of the last pressed character, read from the pressed object's name; 0 and 1 are free,
    /// 2 is gated by rev_Vdo and 3 by girl_Lock.
    /// </summary>
    int C_NO;

    void Start()
    {
        //for ads and analytics
        if (!GameManager.Instance.isFromMain)
        {
            if (PlayerPrefs.GetInt("NoAds") != 1)
            {
                RALNELOR.Instance.ShowInterstitial("1");
            }
            RALNELOR.Instance.LogEvent("CharacterSelectionScene");
        }

        ///check for the locked items
        if (PlayerPrefs.GetInt("MChar") == 1)
        {
            // Lock state lives only in these overlays being active: CharacterPressed checks
            // activeInHierarchy on them to choose between unlocking and selecting.
            rev_Vdo.SetActive(false);
        }
        if (PlayerPrefs.GetInt("FChar") == 1)
        {
            girl_Lock.SetActive(false);
        }

    }

    ///Shadows for the characters, when pressed to select
    public void CharacterPressed(GameObject Obj)
    {
        // int.Parse throws if the name is not a number, so each character button must be named 0
        // to 3; Shadows needs at least four entries for the loop below.
        C_NO = int.Parse(Obj.name);
        for (int i = 0; i <= 3; i++)
        {
            Shadows[i].SetActive(true);
        }
        ///if not locked
        if (C_NO == 0 || C_NO == 1)
        {
            StarParticles.transform.localPosition = new Vector3(Shadows[C_NO].transform.position.x, Shadows[C_NO].transform.position.y);
            Shadows[C_NO].SetActive(false);
            // Switched off and then on so the effect is enabled again at the new spot even when it
            // was already active.
            StarParticles.SetActive(false);
            StarParticles.SetActive(true);
            NextButton.SetActive(true);
            GameManager.Instance.Character = C_NO;
        }
        ///if locked 
        else if (C_NO == 2)
        {
            ///then rewarded vdo from ad network
            if (rev_Vdo.activeInHierarchy)
            {
                GameManager.Instance.SelectionFlag = true;
                RALNELOR.Instance.ShowRewardBasedVideo();  ///baesd on which ad network is running
                print("Showing rewarded video");
            }
            ///if unlocked
            else
            {
                StarParticles.transform.localPosition = new Vector3(Shadows[C_NO].transform.position.x, Shadows[C_NO].transform.position.y);
                Shadows[C_NO].SetActive(false);
                StarParticles.SetActive(false);
                StarParticles.SetActive(true);
                NextButton.SetActive(true);
                GameManager.Instance.Character = C_NO;
            }
        }
        ///if locked then buy in in app purchases
        else if (C_NO == 3)
        {
            ///if not unlocked
            if (girl_Lock.activeInHierarchy)
            {
                IAPManager.Instance.BuyFemaleCharacter();
            }
            ///if unlocked
            else
            {
                StarParticles.transform.localPosition = new Vector3(Shadows[C_NO].transform.position.x, Shadows[C_NO].transform.position.y);
                Shadows[C_NO].SetActive(false);
                StarParticles.SetActive(false);
                StarParticles.SetActive(true);
                NextButton.SetActive(true);
                GameManager.Instance.Character = C_NO;
            }
        }
    }

    public void showAdNotAvailable()
    {
        // Child 2 of Congrats_popup holds the not-available message; children 1 and 0 hold the
        // male and female unlock messages set below.
        Congrats_popup.transform.GetChild(2).gameObject.SetActive(true);
    }

    public void UnlockMaleCharacter()
    {
        Congrats_popup.transform.GetChild(1).gameObject.SetActive(true);
        rev_Vdo.SetActive(false);
    }

    public void UnlockFemaleCharacter()
    {
        Congrats_popup.transform.GetChild(0).gameObject.SetActive(true);
        girl_Lock.SetActive(false);
    }

    public void ShowCongrats_popup()
    {
        for (int i = 0; i < Congrats_popup.transform.childCount; i++)
        {
            Congrats_popup.transform.GetChild(i).gameObject.SetActive(false);
        }
        Congrats_popup.GetComponent<moveTo>().enabled = false;
        Congrats_popup.GetComponent<moveToNew>().enabled = true;
        // Invoke looks the method up by name, so renaming HideCongrats_popup stops the popup from
        // being swapped back after 2 s.
        Invoke("HideCongrats_popup", 2.0f);
    }

    public void HideCongrats_popup()
    {
        Congrats_popup.GetComponent<moveToNew>().enabled = false;
        Congrats_popup.GetComponent<moveTo>().enabled = true;
    }

    public void NextButtonAction()
    {
        GameManager.Instance.isFromMain = false;
        SceneManager.LoadScene(2);
    }

    public void BackButton()
    {
        Back_popup.SetActive(true);
    }

    public void ClosePopUp()
    {
        Back_popup.SetActive(false);
    }

    public void PreviousScene()
    {
        SceneManager.LoadScene(0);
    }
}
