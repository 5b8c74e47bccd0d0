/*
 * Counts down gameTime once okaybtn closes the objective panel, shows the remaining time as
 * minutes, seconds and hundredths, and reports failure to GameManager at zero. Time.time is scaled
 * time, so periods with timeScale at 0 (the objective panel or pause) are not counted.
 */
using UnityEngine;
using UnityEngine.UI;
public class Timer : MonoBehaviour {
	private float elapsed;
	private float startTime;
	public float gameTime;
	public float RemainingTime;
	public Text mins;
	public Text secs;
	public Text MilliSecs;
	public GameObject gamemanager;
	public GameObject objectivePanel;
	public GameObject gamePlay;
	bool startTimer;

	// Use this for initialization
	void Start () {
		startTime = Time.time;
		startTimer = false;
		Time.timeScale = 0;

	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (startTimer) {

						elapsed = Time.time - startTime;
						RemainingTime = gameTime - elapsed;

						if (RemainingTime < 0) {
								RemainingTime = 0;
						}

						// Worked example with 114.63 s left: minutes is 1, seconds is floor(54.63)
						// = 54, and hundredths is floor(11463) - 5400 = 6063, shown modulo 100 as
						// 63.
						int minutes = Mathf.FloorToInt (RemainingTime / 60F);
						int seconds = Mathf.FloorToInt (RemainingTime - minutes * 60);
						int milSeconds = Mathf.FloorToInt (RemainingTime * 100);
						milSeconds = milSeconds - seconds * 100;

						mins.text = string.Format ("{00:00}", minutes);
						secs.text = string.Format ("{00:00}", seconds);
						MilliSecs.text = string.Format ("{00:00}", (milSeconds % 100));

						// RemainingTime is clamped to exactly 0 above, so this runs every frame
						// once time is up; GameManager's fail flag makes the repeat calls do
						// nothing.
						if (RemainingTime == 0) {

								gamemanager.GetComponent<GameManager> ().Failed ();

								Time.timeScale = 0;
						}
				}
	}

	public void okaybtn()
	{
		Time.timeScale = 1;
		objectivePanel.SetActive (false);
		gamePlay.SetActive (true);
		startTimer = true;

	}
}
