/*
 * Lets the player pick the body part to tattoo for the character chosen earlier. Start shows the
 * girl or boy part group that matches GameManager.Instance.Character and clears locks already
 * stored in PlayerPrefs. Each part press reads the part number from the button's name, highlights
 * that part's star and tick, and stores the number in GameManager.Instance.parts for the next
 * scene. The boy's arm (6) and back (4) stay locked while their reward-video overlays are active,
 * and pressing them requests a rewarded video. The Unlock methods, called from outside, hide the
 * overlays and enable the part's button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PartsSelection : MonoBehaviour
{
    public GameObject Loading;
    public GameObject Back_popup;
    public GameObject[] StarPartsGirl;
    public GameObject[] StarPartsBoy;
    public GameObject BoysParts;
    public GameObject GirlsParts;
    public GameObject NeckTick;
    public GameObject GirlArmTick;
    public GameObject NextButton;
    public GameObject BodyTick;
    public GameObject ArmTick;
    public GameObject BodyBackTick;
    public GameObject rev_Vdo_Arm;
    public GameObject rev_Vdo_Back;

    public GameObject Congrats_popup;
    /// <summary>
    /// Part number taken from the last pressed button's name; int.Parse throws if the name is not a
    /// number.
    /// </summary>
    int Body_PN;

    private void Start()
    {
        //for interstitial ad and analytics
        if (PlayerPrefs.GetInt("NoAds") != 1)
        {
            RALNELOR.Instance.ShowInterstitial("2");
        }
        RALNELOR.Instance.LogEvent("BodyPartsSelectionScene");

        ////checking for locked and unlocked parts
        if (PlayerPrefs.GetInt("ArmP") == 1)
        {
            rev_Vdo_Arm.SetActive(false);
            BoysParts.transform.GetChild(1).gameObject.transform.GetChild(1).gameObject.GetComponent<tk2dButton>().enabled = true;
        }
        if (PlayerPrefs.GetInt("BackP") == 1)
        {
            rev_Vdo_Back.SetActive(false);
            BoysParts.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.GetComponent<tk2dButton>().enabled = true;
        }

        /////body parts selection of girl and boy by default
        if (GameManager.Instance.Character == 0)
        {
            GirlsParts.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.Character == 1)
        {
            BoysParts.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (GameManager.Instance.Character == 2)
        {
            BoysParts.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            GirlsParts.transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    public void GirlNeckFunc(GameObject Obj)
    {
        Body_PN = int.Parse(Obj.name);  ///to change the object accordingly here
        StarPartsGirl[0].SetActive(true);
        StarPartsGirl[1].SetActive(false);
        // Stored for the tattoo scene, which activates that child of its Characters object and
        // treats 0 and 1 as girl parts.
        GameManager.Instance.parts = Body_PN;
        NextButton.SetActive(true);
        NeckTick.SetActive(true);
        GirlArmTick.SetActive(false);
    }

    public void GirlArmFunc(GameObject Obj)
    {
        Body_PN = int.Parse(Obj.name); ///to change the object accordingly here
        StarPartsGirl[0].SetActive(false);
        StarPartsGirl[1].SetActive(true);
        GameManager.Instance.parts = Body_PN;
        NextButton.SetActive(true);
        NeckTick.SetActive(false);
        GirlArmTick.SetActive(true);
    }

    public void BoyBodyFunc(GameObject Obj)
    {
        Body_PN = int.Parse(Obj.name);
        StarPartsBoy[0].SetActive(true);
        StarPartsBoy[1].SetActive(false);
        StarPartsBoy[2].SetActive(false);
        GameManager.Instance.parts = Body_PN;
        NextButton.SetActive(true);
        BodyTick.SetActive(true);
        ArmTick.SetActive(false);
        BodyBackTick.SetActive(false);
    }

    public void BoyArmFunc(GameObject Obj)
    {
        Body_PN = int.Parse(Obj.name);

        ///if a locked item is pressed then show reward vdo
        if (Body_PN == 6 && rev_Vdo_Arm.activeInHierarchy)
        {
            GameManager.Instance.ArmBodyFlag = true;
            RALNELOR.Instance.ShowRewardBasedVideo();
        }
        ///for unlocked items 
        else
        {
            StarPartsBoy[0].SetActive(false);
            StarPartsBoy[1].SetActive(true);
            StarPartsBoy[2].SetActive(false);
            GameManager.Instance.parts = Body_PN;
            NextButton.SetActive(true);
            BodyTick.SetActive(false);
            ArmTick.SetActive(true);
            BodyBackTick.SetActive(false);
        }
    }

    public void BoyBodyBackFunc(GameObject Obj)
    {
        Body_PN = int.Parse(Obj.name);

        ///if a locked item is pressed then show reward vdo
        if (Body_PN == 4 && rev_Vdo_Back.activeInHierarchy)
        {
            GameManager.Instance.BackBodyFlag = true;
            RALNELOR.Instance.ShowRewardBasedVideo();
        }
        ///for unlocked items 
        else
        {
            StarPartsBoy[0].SetActive(false);
            StarPartsBoy[1].SetActive(false);
            StarPartsBoy[2].SetActive(true);
            GameManager.Instance.parts = Body_PN;
            NextButton.SetActive(true);
            BodyTick.SetActive(false);
            ArmTick.SetActive(false);
            BodyBackTick.SetActive(true);
        }
    }

    ///if ad is not available and a player presses watch vdo button 
    public void showAdNotAvailable()
    {
        // Child 2 of Congrats_popup is the not-available message, and child 1 is the unlock
        // message used below.
        Congrats_popup.transform.GetChild(2).gameObject.SetActive(true);
    }

    ///if player wacthed vdo, then unlock items 
    public void UnlockArmCharacter()
    {
        BoysParts.transform.GetChild(1).gameObject.transform.GetChild(1).gameObject.GetComponent<tk2dButton>().enabled = true;
        Congrats_popup.transform.GetChild(1).gameObject.SetActive(true);
        rev_Vdo_Arm.SetActive(false);
    }
    public void UnlockBackCharacter()
    {
        BoysParts.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.GetComponent<tk2dButton>().enabled = true;
        Congrats_popup.transform.GetChild(1).gameObject.SetActive(true);
        rev_Vdo_Back.SetActive(false);
    }

    public void ShowCongrats_popup()
    {
        // Every popup child is hidden and the motion components swapped; HideCongrats_popup is
        // invoked by name 2 s later to swap them back.
        for (int i = 0; i < Congrats_popup.transform.childCount; i++)
        {
            Congrats_popup.transform.GetChild(i).gameObject.SetActive(false);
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

    public void NextButtonAction()
    {
        SceneManager.LoadScene(3);
    }

    public void BackButton()
    {
        // Clears the character before returning to scene 1, where a new pick sets it again.
        GameManager.Instance.Character = 0;
        SceneManager.LoadScene(1);

    }

    public void ShowBackButton()
    {
        Back_popup.SetActive(true);
    }

    public void ClosePopUp()
    {
        Back_popup.SetActive(false);
    }
}
