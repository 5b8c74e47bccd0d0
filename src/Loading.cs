using UnityEngine;

/// <summary>
/// Interim scene: sets the interstitial flag after 1.5 s, then loads the selected level at 3 s.
/// </summary>
public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Earlier scenes can leave the time scale at 0, and Invoke delays use scaled time, so
		// without this reset neither call would ever fire.
		Time.timeScale = 1;
        Invoke("showAd",1.5f);
		Invoke ("startgame",3f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void showAd()
	{
        ADManager.showInterstitial = true;
	}

	void startgame()
	{
		print (LevelManager.selectedLevel);
		Application.LoadLevel (LevelManager.selectedLevel);
	}
}
