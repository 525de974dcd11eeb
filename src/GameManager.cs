/*
 * Holds one lazily created, process-wide object that carries cross-scene flags and turns purchase
 * or rewarded-video outcomes into stored unlocks and scene UI updates. Each unlock method writes a
 * PlayerPrefs key with the value 1, then finds a scene object by name and calls its popup and
 * unlock methods. The class is plain C#, not a component, so its fields survive scene loads.
 * Callers set SelectionFlag, ArmBodyFlag or BackBodyFlag before a reward is shown, and
 * BoughtMaleCharacter or RewardedVideoNotAvailable reads and clears the matching flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager {
	
	/// <summary>
	/// Set on the first read of Instance and reused for the rest of the process.
	/// </summary>
	private static GameManager instance = null;

	public bool Next=false;

	public int Character=0;
	public int parts=0;
	public int Home=1;
	public bool Cp=false;
	public int GirlParts = 0;
	public int BoyParts = 0;
	public int BoyPartCount=0;
	public bool isUp = false;
	public bool IsDragging = false;
	public bool IsBar = false;
	/// <summary>
	/// Set by callers before a reward or purchase so that the outcome goes to the
	/// character-selection scene. It is checked ahead of ArmBodyFlag and BackBodyFlag.
	/// </summary>
	public bool SelectionFlag = false;
	public bool ArmBodyFlag = false;
	public bool BackBodyFlag = false;
	public bool isFromMain=false;
	public bool isHome = false;
	private GameManager()
	{
	}

	public static GameManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GameManager();
			}
			return instance;
		}
	}


	/// <summary>
	/// When SelectionFlag is off, the parts scene is assumed and both part flags are cleared
	/// together, so a later reward is not credited to an old part choice.
	/// </summary>
	public void RewardedVideoNotAvailable()
	{
		if (SelectionFlag)
		{
			SelectionFlag = false;
			// GameObject.Find returns null when no active object has this name, so each branch
			// needs its own scene to be loaded.
			GameObject.Find("SelectionScript").GetComponent<CharacterSelection>().ShowCongrats_popup();
			GameObject.Find("SelectionScript").GetComponent<CharacterSelection>().showAdNotAvailable();
		}
		else
		{
			ArmBodyFlag = false;
			BackBodyFlag = false;
			GameObject.Find("PartsScript").GetComponent<PartsSelection>().ShowCongrats_popup();
			GameObject.Find("PartsScript").GetComponent<PartsSelection>().showAdNotAvailable();
		}
	}
	/// <summary>
	/// The chain sets the priority. With SelectionFlag and ArmBodyFlag both true, only the male
	/// character is unlocked and ArmBodyFlag stays set. With no flag set, nothing is stored or
	/// shown. RALNELOR's rewarded-video callback also reaches this method.
	/// </summary>
	public void BoughtMaleCharacter()
	{
		if (SelectionFlag)
		{
			SelectionFlag = false;
			PlayerPrefs.SetInt("MChar", 1);
			GameObject.Find("SelectionScript").GetComponent<CharacterSelection>().ShowCongrats_popup();
			GameObject.Find("SelectionScript").GetComponent<CharacterSelection>().UnlockMaleCharacter();
		}
		else if (ArmBodyFlag)
		{
			ArmBodyFlag = false;
			PlayerPrefs.SetInt("ArmP",1);
			GameObject.Find("PartsScript").GetComponent<PartsSelection>().ShowCongrats_popup();
			GameObject.Find("PartsScript").GetComponent<PartsSelection>().UnlockArmCharacter();

		}
		else if (BackBodyFlag)
		{
			BackBodyFlag = false;
			PlayerPrefs.SetInt("BackP", 1);
			GameObject.Find("PartsScript").GetComponent<PartsSelection>().ShowCongrats_popup();
			GameObject.Find("PartsScript").GetComponent<PartsSelection>().UnlockBackCharacter();
		}
	}
	public void BoughtFemaleCharacter()
	{
		PlayerPrefs.SetInt("FChar", 1);
		// The key is stored before the scene check, so in any other scene the unlock is still
		// saved, only without a popup.
		if (Application.loadedLevelName == "MainMenu")
		{
			GameObject.Find("MainScript").GetComponent<MainMenu>().ShowCongrats_popup();
		}
		else if (Application.loadedLevelName == "CharacterSelection")
		{
			GameObject.Find("SelectionScript").GetComponent<CharacterSelection>().ShowCongrats_popup();
			GameObject.Find("SelectionScript").GetComponent<CharacterSelection>().UnlockFemaleCharacter();
		}
	}
	public void BoughtFemaleTattoos()
	{
		PlayerPrefs.SetInt("FTato", 1);
		// The key is saved whichever scene is loaded; the UI reacts only in the main menu or the
		// cleaning scene.
		if (Application.loadedLevelName == "MainMenu")
		{
			GameObject.Find("MainScript").GetComponent<MainMenu>().ShowCongrats_popup();
		}
		else if (Application.loadedLevelName == "CleaningScene")
		{
			GameObject.Find("TattooScript").GetComponent<CleaningMainScript>().ShowCongrats_popup();
			GameObject.Find("TattooScript").GetComponent<CleaningMainScript>().UnlockGirltattoos();
		}
	}
	public void BoughtMaleTattoos()
	{
		PlayerPrefs.SetInt("MTato", 1);
		if (Application.loadedLevelName == "MainMenu")
		{
			GameObject.Find("MainScript").GetComponent<MainMenu>().ShowCongrats_popup();
		}
		else if (Application.loadedLevelName == "CleaningScene")
		{
			GameObject.Find("TattooScript").GetComponent<CleaningMainScript>().ShowCongrats_popup();
			GameObject.Find("TattooScript").GetComponent<CleaningMainScript>().UnlockBoytattoos();
		}
	}
	/// <summary>
	/// Writes "NoAds", which every scene and RALNELOR's startup banner check.
	/// </summary>
	public void BoughtNoAds()
	{
		PlayerPrefs.SetInt("NoAds", 1);
		// Looks up only the main menu object, so it expects the main menu scene to be loaded.
		GameObject.Find("MainScript").GetComponent<MainMenu>().ShowCongrats_popup();
	}
	
}
