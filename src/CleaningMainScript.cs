/*
 * Runs the tattoo step. On load it shows the body part chosen earlier (GameManager.Instance.parts)
 * and removes the locks of tattoo packs bought in PlayerPrefs. DesignTattoo opens the girl or boy
 * tattoo grid and collects the objects tagged Mask and Collider. Picking an unlocked tattoo shows
 * it and calls ResetThings, which restores those masks and colliders and brings the TattooMachine
 * back. CameraBtn hides the tools and uses the part counters advanced by DesignTattoo to choose a
 * next-part or next-customer button. Leaving opens Done_PopUp, and isHome picks scene 0 or 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System.Collections.Generic;       ///list

public class CleaningMainScript : MonoBehaviour
{
    public GameObject NextCustButton;
    public GameObject NextBodyButton;
    public GameObject StarPart;
    public GameObject PBar;
    public GameObject BackBtn;
    public GameObject TattooMachine;
    public GameObject MaskOBJ;
    public GameObject GridBg;
    public GameObject GirlTattooGrid;
    public GameObject G_Content;
    public GameObject BoyTattooGrid;
    public GameObject B_Content;
    public GameObject CameraButton;
    public GameObject frame;
    public GameObject[] Mask;
    public GameObject[] Colliders;
    public GameObject GirlTattoos;
    public GameObject BoyTattoos;
    public GameObject Button;
    public GameObject Table;
    public GameObject Characters;
    public GameObject Congrats_popup;
    public GameObject Back_popup;
    public GameObject Done_PopUp;
    public int count;
    public int TattooNumber;

    void Start()
    {
        ///analytics
        if (PlayerPrefs.GetInt("NoAds") != 1)
        {
            RALNELOR.Instance.ShowInterstitial("3");
        }
        RALNELOR.Instance.LogEvent("CleaningAndTattooMakingScene");

        //since this is last scene so by default we load the selected body part
        Characters.transform.GetChild(GameManager.Instance.parts).gameObject.SetActive(true);

        ////checking for bought tattoos
        if (PlayerPrefs.GetInt("FTato") == 1)
        {
            UnlockGirltattoos();
        }
        if (PlayerPrefs.GetInt("MTato") == 1)
        {
            UnlockBoytattoos();
        }
    }

    public void ClosePart()
    {
        StarPart.SetActive(false);
    }

    ///over here everything is getting back to normal so the cloth parts, and the collier again back to the position
    public void ResetThings()
    {
        // StarPart is shown briefly: ClosePart hides it 1 s later through a by-name Invoke.
        StarPart.SetActive(true);
        Invoke("ClosePart", 1.0f);
        CameraButton.SetActive(false);

        /// if there is cloth area than get it back 
        for (int i = 0; i < Mask.Length; i++)
        {
            Mask[i].gameObject.SetActive(true);
        }

        ///colliders back on
        for (int i = 0; i < Colliders.Length; i++)
        {
            Colliders[i].GetComponent<BoxCollider>().enabled = true;
        }

        TattooMachine.SetActive(true);
        // The machine's count is cleared and the bar's fill (child 0 of PBar) is scaled to zero
        // height, so each new tattoo starts from an empty bar before IsBar is raised.
        TattooMachine.GetComponent<TattooMachine>().count = 0;
        iTween.MoveTo(TattooMachine, iTween.Hash("x", -1.43f, "time", .7f, "easetype", iTween.EaseType.linear));
        PBar.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1, 0, 1);
        GameManager.Instance.IsBar = true;
    }

    public void NextCustomer()
    {
        // Only opens the confirm popup; isHome false makes Exit and RateUs load scene 1 instead of
        // scene 0.
        Done_PopUp.SetActive(true);
        GameManager.Instance.isHome = false;

        ///analytics
        RALNELOR.Instance.LogEvent("NextCustomerButtonClicked");
    }

    public void ExitPanel()
    {
        Done_PopUp.SetActive(false);
    }

    public void Exit()
    {
        // Clears the chosen character before leaving, so later scenes start from character 0
        // unless the player picks again.
        GameManager.Instance.Character = 0;

        ///ther are two back buttons going to char sel(1) and goto home(0)
        if (GameManager.Instance.isHome)
        {
            SceneManager.LoadScene(0);
        }
        else
        {
            SceneManager.LoadScene(1);
        }
    }

    public void RateUs()
    {
        // Opens whatever URL RALNELOR.Instance.ShowRateUs returns, then leaves the same way Exit
        // does.
        Application.OpenURL(RALNELOR.Instance.ShowRateUs());
        GameManager.Instance.Character = 0;

        ///ther are two back buttons going to char sel(1) and goto home(0)
        if (GameManager.Instance.isHome)
        {
            SceneManager.LoadScene(0);
        }
        else
        {
            SceneManager.LoadScene(1);
        }
    }

    public void NextTattoo()
    {
        Done_PopUp.SetActive(true);
        GameManager.Instance.isHome = false;

        ///analytics
        RALNELOR.Instance.LogEvent("NextTattooButtonClicked");
    }

    public void ClosePopUp()
    {
        Back_popup.SetActive(false);
    }

    public void PreviousScene()
    {
        // LoadScene completes on the next frame, so the two GameManager flags below are still
        // cleared before the scene changes.
        SceneManager.LoadScene(2);
        GameManager.Instance.IsDragging = false;
        GameManager.Instance.isUp = false;
    }

    public void BackButton()
    {
        Back_popup.SetActive(true);
    }

    void Update()
    {
    }

    public void Home()
    {
        Done_PopUp.SetActive(true);
        GameManager.Instance.isHome = true;
    }

    public void CameraBtn()
    {
        GridBg.SetActive(false);
        TattooMachine.SetActive(false);
        GirlTattooGrid.SetActive(false);
        BoyTattooGrid.SetActive(false);
        CameraButton.SetActive(false);
        frame.SetActive(true);
        NextCustButton.SetActive(false);
        NextBodyButton.SetActive(true);

        ///at 2 the game is complete and there is no other body part for girl
        if (GameManager.Instance.GirlParts == 2)
        {
            NextCustButton.SetActive(true);
            NextBodyButton.SetActive(false);
            GameManager.Instance.GirlParts = 0;     ///refreshing the counter
        }

        ///at 3 the boy has no other body part so it has to show a next customer button
        if (GameManager.Instance.BoyParts == 3)
        {
            NextCustButton.SetActive(true);
            NextBodyButton.SetActive(false);
            GameManager.Instance.BoyParts = 0;
        }

        BackBtn.SetActive(false);

        ///double checking ads
        if (PlayerPrefs.GetInt("NoAds") != 1)
        {
            RALNELOR.Instance.ShowInterstitial("4");
        }

        ///analytics
        RALNELOR.Instance.LogEvent("capturescreen");
    }

    ///after tattoo given, going to next body part and tattoo
    public void DesignTattoo()
    {
        GameManager.Instance.IsDragging = false;    ///OBJECTS ISSUE
        GameManager.Instance.isUp = false;          ///OBJECTS ISSUE

        GridBg.SetActive(true);
        Table.SetActive(false);
        Button.SetActive(false);

        // parts 0 and 1 are the girl's body parts; any other value is treated as a boy's part.
        if (GameManager.Instance.parts == 0 || GameManager.Instance.parts == 1)
        {
            GameManager.Instance.GirlParts++;
            // At 3 the girl's counter goes back to 0, as the boy's does at 4; CameraBtn already
            // resets it at 2.
            if (GameManager.Instance.GirlParts == 3)
            {
                GameManager.Instance.GirlParts = 0;
            }
            // FindGameObjectsWithTag returns only active objects, so MaskOBJ is switched on before
            // the search to let tagged objects beneath it be found.
            MaskOBJ.SetActive(true);
            Mask = GameObject.FindGameObjectsWithTag("Mask");
            GirlTattooGrid.SetActive(true);
            iTween.MoveTo(GirlTattooGrid, iTween.Hash("x", -2.21f, "time", .7f, "easetype", iTween.EaseType.linear));
            Colliders = GameObject.FindGameObjectsWithTag("Collider");
        }
        else
        {
            GameManager.Instance.BoyParts++;
            if (GameManager.Instance.BoyParts == 4)
            {
                GameManager.Instance.BoyParts = 0;
            }
            MaskOBJ.SetActive(true);
            Mask = GameObject.FindGameObjectsWithTag("Mask");
            BoyTattooGrid.SetActive(true);
            iTween.MoveTo(BoyTattooGrid, iTween.Hash("x", -2.21f, "time", .7f, "easetype", iTween.EaseType.linear));
            Colliders = GameObject.FindGameObjectsWithTag("Collider");
        }
    }

    public void GirlTattoo(tk2dUIItem obj)
    {
        // The button name must be a number from 1 to the child count of GirlTattoos; the tattoo
        // shown is child TattooNumber - 1, so name 5 shows child 4.
        TattooNumber = System.Convert.ToInt32(obj.name);   ///1 to 20
        // The button's second child acts as its lock overlay; UnlockGirltattoos hides the second
        // child of every G_Content item, which lets this branch run.
        if (!obj.gameObject.transform.GetChild(1).transform.gameObject.activeInHierarchy)  ///if not locked
        {
            // Every tattoo is hidden first so only the chosen one stays visible.
            for (int i = 0; i < GirlTattoos.transform.childCount; i++)
            {
                GirlTattoos.transform.GetChild(i).gameObject.SetActive(false);
            }
            GirlTattoos.transform.GetChild(TattooNumber - 1).gameObject.SetActive(true);
            ResetThings();
        }
        else
        {
            IAPManager.Instance.BuyFemaleTattoos();
        }
    }

    public void BoyTattoo(tk2dUIItem obj)
    {
        // Same naming and lock rules as GirlTattoo, applied to BoyTattoos.
        TattooNumber = System.Convert.ToInt32(obj.name);   ///1 to 20
        if (!obj.gameObject.transform.GetChild(1).transform.gameObject.activeInHierarchy)  ///if not locked
        {
            for (int i = 0; i < BoyTattoos.transform.childCount; i++)
            {
                BoyTattoos.transform.GetChild(i).gameObject.SetActive(false);
            }
            BoyTattoos.transform.GetChild(TattooNumber - 1).gameObject.SetActive(true);
            ResetThings();
        }
        else
        {
            IAPManager.Instance.BuyMaleTattoos();
        }

    }

    ///when tattoos paid and downloaded turning off the locks
    public void UnlockGirltattoos()
    {
        // Each grid item's child 1 is treated as its lock; hiding it makes a press show the tattoo
        // instead of starting a purchase.
        for (int i = 0; i < G_Content.transform.childCount; i++)
        {
            G_Content.transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void UnlockBoytattoos()
    {
        for (int i = 0; i < B_Content.transform.childCount; i++)
        {
            B_Content.transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    ///after paying popup show for sometime
    public void ShowCongrats_popup()
    {
        // Unlike the other scenes' version, the popup's children are left as they are; only the
        // two motion components are swapped, and HideCongrats_popup swaps them back 2 s later
        // through a by-name Invoke.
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
