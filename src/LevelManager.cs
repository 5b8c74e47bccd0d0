/*
 * Runs the level selection screen with eight level buttons, and unlocks levels from the "Level
 * Cleared" progress value. The chosen scene name is kept in a static field. Start preselects the
 * newest unlocked level, and each LevelN handler repeats the same highlighting with its own unlock
 * threshold. Next hands the choice to the loading scene, which reads selectedLevel after a delay,
 * so the value must stay set across the scene change. LevelButtons must hold at least eight
 * entries, because every highlight indexes 0 through 7.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelManager : MonoBehaviour {
	
	
	/// <summary>
	/// Static, so it outlives this scene and the loading scene can read it. It starts as null and
	/// is changed only by Start's switch and by the handler of an unlocked level, so tapping a
	/// locked level keeps the previous choice.
	/// </summary>
	public static string selectedLevel;
	/// <summary>
	/// Nextbtn and Lockbtn are always set as a pair, one active and one hidden, showing whether the
	/// highlighted level can be played.
	/// </summary>
	public GameObject Nextbtn;
	public GameObject Lockbtn;
	/// <summary>
	/// Pink marks the one highlighted button and Green every other button.
	/// </summary>
	public Sprite Pink;
	public Sprite Green;
	public GameObject[] LevelButtons;
	public GameObject TextLoading;
	public GameObject musicControl;

	// Use this for initialization
	void Start () {
        ADManager.HideNativeBanner();
          // A missing "musicStatus" counts as ON, the same rule the main menu toggle uses when it
          // writes this key.
          if (PlayerPrefs.GetString("musicStatus") == "ON" || PlayerPrefs.GetString("musicStatus") == string.Empty)
        {
            musicControl.GetComponent<AudioSource>().enabled = true;

        }
        else
            {
                if (PlayerPrefs.GetString("musicStatus") == "OFF")
                {
                    musicControl.GetComponent<AudioSource>().enabled = false;
                }
            }
          // The time scale is set back to 1 here, because a level scene can be left with it at 0
          // after failure, pause or completion.
          Time.timeScale =1;
			// Picks the highlighted button from the exact stored value. 0 means nothing cleared
			// and highlights Level1, and 3 through 9 map to Level2 through Level8. For example, a
			// stored 6 highlights index 4 and selects "Level5". The values 1, 2 and anything above
			// 9 match no case, so no sprite changes and selectedLevel keeps what it held before.
			switch(PlayerPrefs.GetInt("Level Cleared"))
			{
			
			case 0:	selectedLevel="Level1";
				LevelButtons[0].gameObject.GetComponent<Image>().sprite=Pink;
				LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
				break;
			case 3:	selectedLevel="Level2";
				LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[1].gameObject.GetComponent<Image>().sprite=Pink;
				LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
				break;
			case 4:	selectedLevel="Level3";
				LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[2].gameObject.GetComponent<Image>().sprite=Pink;
				LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
				break;
			case 5:	selectedLevel="Level4";
				LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[3].gameObject.GetComponent<Image>().sprite=Pink;
				LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
				break;
			case 6:	selectedLevel="Level5";
				LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[4].gameObject.GetComponent<Image>().sprite=Pink;
				LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
				break;
			case 7:	selectedLevel="Level6";
				LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[5].gameObject.GetComponent<Image>().sprite=Pink;
				LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
				break;
			case 8:	selectedLevel="Level7";
				LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[6].gameObject.GetComponent<Image>().sprite=Pink;
				LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
				break;
			case 9:	selectedLevel="Level8";
				LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
				LevelButtons[7].gameObject.GetComponent<Image>().sprite=Pink;
				break;
			
			}
        ADManager.ShowBanner(2);


	
	
	}
	
	// Update is called once per frame
	void Update () {
		// Escape goes straight to the main menu, without the ADManager call that Back makes.
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			Application.LoadLevel("mainmenu");
		}
	}




	/// <summary>
	/// Level1 has no threshold, so it is always playable and always becomes the selection.
	/// </summary>
	public void Level1()
	{
		Nextbtn.SetActive(true);
		Lockbtn.SetActive (false);
		selectedLevel="Level1";
		// Every handler ends the same way: exactly one Pink index, matching its own level, and
		// seven Green.
		LevelButtons[0].gameObject.GetComponent<Image>().sprite=Pink;
		LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
	}


	public void Level2()
	{
		// The unlock threshold is the level number plus one: Level2 needs a stored value of at
		// least 3, and Level8 needs 9. These match the switch cases in Start.
		if (PlayerPrefs.GetInt ("Level Cleared") >= 3) {
						Nextbtn.SetActive (true);
						Lockbtn.SetActive (false);
						selectedLevel = "Level2";
				} else {
						// On a locked level only the lock button shows, and selectedLevel is left
						// unchanged.
						Lockbtn.SetActive (true);
						Nextbtn.SetActive (false);
										}
		// The highlight is applied whether or not the level is unlocked, so the player sees which
		// locked level was tapped.
		LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[1].gameObject.GetComponent<Image>().sprite=Pink;
		LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
	}
	
	public void Level3()
	{
		// Needs at least 4, one more than Level2, following the same rule.
		if (PlayerPrefs.GetInt ("Level Cleared") >= 4) {
						Nextbtn.SetActive (true);
						Lockbtn.SetActive (false);
						selectedLevel = "Level3";
				} else {
						Lockbtn.SetActive (true);
						Nextbtn.SetActive (false);
										}
		LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[2].gameObject.GetComponent<Image>().sprite=Pink;
		LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
	}
	
	public void Level4()
	{
		if (PlayerPrefs.GetInt ("Level Cleared") >= 5) {
						Nextbtn.SetActive (true);
						Lockbtn.SetActive (false);
						selectedLevel = "Level4";
				} else {
						Lockbtn.SetActive (true);
						Nextbtn.SetActive (false);
										}
		LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[3].gameObject.GetComponent<Image>().sprite=Pink;
		LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
	}
	
	public void Level5()
	{
		// Needs at least 6; the remaining handlers step by one up to 9.
		if (PlayerPrefs.GetInt ("Level Cleared") >= 6) {
			Nextbtn.SetActive(true);
			Lockbtn.SetActive (false);
			selectedLevel="Level5";
		} else {
			Lockbtn.SetActive (true);
			Nextbtn.SetActive(false);
		
		}LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[4].gameObject.GetComponent<Image>().sprite=Pink;
		LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
	}
	
	public void Level6()
	{
		if (PlayerPrefs.GetInt ("Level Cleared") >= 7) {
			Nextbtn.SetActive(true);
			Lockbtn.SetActive (false);
			selectedLevel="Level6";
		} else {
			Lockbtn.SetActive (true);
			Nextbtn.SetActive(false);
			
		}
		LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[5].gameObject.GetComponent<Image>().sprite=Pink;
		LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
	}
	
	public void Level7()
	{
		if (PlayerPrefs.GetInt ("Level Cleared") >= 8) {
			Nextbtn.SetActive(true);
			Lockbtn.SetActive (false);
			selectedLevel="Level7";
		} else {
			Lockbtn.SetActive (true);
			Nextbtn.SetActive(false);
			
		}
		LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[6].gameObject.GetComponent<Image>().sprite=Pink;
		LevelButtons[7].gameObject.GetComponent<Image>().sprite=Green;
	}
	
	public void Level8()
	{
		if (PlayerPrefs.GetInt ("Level Cleared") >= 9) {
			Nextbtn.SetActive(true);
			Lockbtn.SetActive (false);
			selectedLevel="Level8";
		} else {
			Lockbtn.SetActive (true);
			Nextbtn.SetActive(false);
			
		}
		LevelButtons[0].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[1].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[2].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[3].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[4].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[5].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[6].gameObject.GetComponent<Image>().sprite=Green;
		LevelButtons[7].gameObject.GetComponent<Image>().sprite=Pink;
	}
	
	public void Back()
	{
		// Leaves for the main menu; ADManager.BackPress is called after LoadLevel is requested.
		Application.LoadLevel("mainmenu");
        ADManager.BackPress();
	}
	
	public void Lock()
	{
	}
	
	public void Next()
	{
		// Loading shows TextLoading and then requests the loading scene. That scene waits three
		// seconds and loads LevelManager.selectedLevel by name, so the name must match a scene in
		// the build.
		Application.LoadLevel(selectedLevel);
		TextLoading.SetActive (true);
		Application.LoadLevel("LoadingScene");
        ADManager.HideBanner();
	}

}
