/*
 * Runs one level's state: the paused start, the completion fill bar, pause and resume, failure,
 * and leaving the scene. Start stops time, and it stays stopped until something else sets
 * Time.timeScale back to 1. Complete only raises a flag, and Update turns that flag into the
 * level-complete panel once the fill bar is full. Failed, Pause and the completion panel all set
 * the time scale to 0, while Resume and Restart set time and volume back to 1. Progress is stored
 * in the "Level Cleared" preference as the loaded scene's build index plus one.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameManager : MonoBehaviour {

	public GameObject LevelComplete;
	public GameObject Paused;
	public GameObject LevelFailed;
	public GameObject GamePlay;
	public Image CompleteImage;
	public GameObject Pimage;
	public bool completed;
	public GameObject ObjectivePanel;
	public GameObject musicControl;
	/// <summary>
	/// Set by the first Failed call, so later calls (such as one per frame from a timer stuck at
	/// zero) do nothing.
	/// </summary>
	bool fail;



	// Use this for initialization
	void Start () {
        ADManager.HideNativeBanner();

        // A missing "musicStatus" reads as an empty string, so music is on by default; any other
        // unknown value leaves the AudioSource as it is.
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
		Time.timeScale=0;
		completed = false;
		fail = false;
        ADManager.HideBanner();
	}
	
	// Update is called once per frame
	void Update () {

		if (completed) {
			// The fill uses scaled delta time, so going from 0 to 1 takes two seconds of game
			// time. completed is never cleared, and the LevelComplete check stops the panel from
			// opening twice.
			CompleteImage.fillAmount += 0.5f*Time.deltaTime;
			if(CompleteImage.fillAmount>=1.0f && !LevelComplete.activeInHierarchy)
			{
				LevelComplete.SetActive(true);
				GamePlay.SetActive(false) ;
				CompleteImage.fillAmount =0;
				Pimage.SetActive(false);
				Time.timeScale=0;
                ADManager.Cleared();
                ADManager.ShowNativeBanner_Large(7);
                ADManager.ShowBanner(1); 
				
			}
		}


		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape opens the pause panel only when no other panel is showing; unlike Pause, this
			// path leaves GamePlay active.
			if(!Paused.activeInHierarchy && !LevelComplete.activeInHierarchy && !LevelFailed.activeInHierarchy && !ObjectivePanel.activeInHierarchy)
			{
				Paused.SetActive(true);
				AudioListener.volume=0;
					Time.timeScale=0;
                ADManager.Paused();
                ADManager.ShowNativeBanner_Large(7);
                ADManager.ShowBanner(1);
			}
			else if(Paused.activeInHierarchy)
			{
                ADManager.HideNativeBanner();
				Paused.SetActive(false);
				AudioListener.volume=1;
				GamePlay.SetActive(true);
				Time.timeScale=1;
                ADManager.HideBanner();
			}
			
		}
		
	}

	public void Complete()
	{
		completed = true;
	
		Pimage.SetActive (true);
		// The stored value only ever rises, so replaying an earlier level keeps progress. For
		// example, finishing build index 4 stores 5 unless 5 or more is already stored.
		if (PlayerPrefs.GetInt ("Level Cleared") < Application.loadedLevel + 1) {
			PlayerPrefs.SetInt ("Level Cleared", Application.loadedLevel + 1);
				}
	}
	public void Pause()
	{
				Paused.SetActive(true);
				AudioListener.volume=0;
				GamePlay.SetActive(false);
				Time.timeScale=0;
                ADManager.ShowNativeBanner_Large(7);
                ADManager.Paused();
                ADManager.ShowBanner(1);
	}
	public void Failed()
	{
		if (!fail) {
						fail = true;
						LevelFailed.SetActive (true);
						GamePlay.SetActive (false);
						AudioListener.volume = 0;
						Time.timeScale = 0;
                        ADManager.Failed();
                        ADManager.ShowNativeBanner_Large(7);
                        ADManager.ShowBanner(1);
				}
	}
	public void Next()
	{
		Application.LoadLevel("Level Selection");
        ADManager.HideBanner();
		}

	public void Home()
	{
		Application.LoadLevel("mainmenu");
        ADManager.HideBanner();
		}

	public void Restart()
	{
		// Reloading does not reset the time scale or volume, so both are put back to 1 here.
		Application.LoadLevel(Application.loadedLevel);
		AudioListener.volume = 1;
		Time.timeScale = 1;
        ADManager.HideBanner();
		}
	public void Resume()
	{
        ADManager.HideNativeBanner();
		Paused.SetActive(false);
		AudioListener.volume=1;
		GamePlay.SetActive(true);
		Time.timeScale=1;
        ADManager.HideBanner();
	}

}
