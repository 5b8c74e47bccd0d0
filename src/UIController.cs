/*
 * Runs the main menu: the quit confirmation panel, the sound and music toggles, and links out.
 * Both toggles store "ON" or "OFF" in PlayerPrefs and treat a missing value as ON. Start sets the
 * button sprites to match the stored values. The music setting also switches the menu's
 * AudioSource, and the level and selection scenes read the same key. The sound toggle only stores
 * its value and swaps its sprite.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIController : MonoBehaviour {
	
	
	public GameObject Mainmenu;
	public GameObject Quit;
	public GameObject soundControl;
	public GameObject musicControl;
		public GameObject musicbtn;
		public GameObject soundbtn;
		public Sprite musicOn;	
		public Sprite musicOff;	
		public Sprite soundOn;
		public Sprite soundOff;
	public GameObject Exitbtn;
	
	public void Exit()
	{
		Quit.SetActive (true);
        ADManager.ShowBanner(2);
        ADManager.BackPress();
	}
	
	public void AD()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.bike.attack.race.extreme.classic.roads");
		
	}
	
	public void Share()
	{
        SocialNetworks.ShareURL("Car Parking in Plaza","https://play.google.com/store/apps/details?id=com.examplestudio.smart.car.paking.plaza.driving.simulator");
		
	}
	
	public void More()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio+Inc");
		
	}
	
	public void Play()
	{
		Application.LoadLevel("Level Selection");
	}
		
		
		public void soundController()
		{
				// Flips the stored state. An empty value counts as ON, so the first press ever
				// stores OFF. A value other than ON, OFF or empty is left as it is.
				if(PlayerPrefs.GetString("soundStatus")=="ON" || PlayerPrefs.GetString("soundStatus")==string.Empty )
				{
						PlayerPrefs.SetString("soundStatus","OFF");
						soundbtn.gameObject.GetComponent<Image>().sprite=soundOff;
						
				}
				else
				{
						if(PlayerPrefs.GetString("soundStatus")=="OFF")
						{			
								PlayerPrefs.SetString("soundStatus","ON");
								soundbtn.gameObject.GetComponent<Image>().sprite=soundOn;
								
						}
				}
		}
		
		
		public void musicController()
		{
				// Same toggle for music, but it also enables or disables the AudioSource at once,
				// so the change is heard without reloading.
				if(PlayerPrefs.GetString("musicStatus")=="ON" || PlayerPrefs.GetString("musicStatus")==string.Empty )
				{
						PlayerPrefs.SetString("musicStatus","OFF");
						musicbtn.gameObject.GetComponent<Image>().sprite=musicOff;
						musicControl.GetComponent<AudioSource>().enabled=false;
						
				}
				else
				{
						if(PlayerPrefs.GetString("musicStatus")=="OFF")
						{			
								PlayerPrefs.SetString("musicStatus","ON");
								musicbtn.gameObject.GetComponent<Image>().sprite=musicOn;
								musicControl.GetComponent<AudioSource>().enabled=true;
						}
				}
		}
		
		
		public void Sound()
		{
							
				 
		}
		
			public void Music()
			{

				 
			}
		
	public void Yes()
	{
			print ("Quit");
			// print writes "Quit" to the log, because Application.Quit has no effect in the Unity
			// editor.
			Application.Quit();		
	}
	
	public void No()
	{
		Quit.SetActive (false);
        ADManager.ShowBanner(2);
		}
	void Start () {
        // Volume is set back to 1, because a level left through Home or Next after a pause or
        // failure still has AudioListener.volume at 0.
        AudioListener.volume = 1;
        ADManager.HideNativeBanner();

			if(PlayerPrefs.GetString("soundStatus")=="ON" || PlayerPrefs.GetString("soundStatus")==string.Empty )
			{
						
				soundbtn.gameObject.GetComponent<Image>().sprite=soundOn;
			}
			else
			{
				if(PlayerPrefs.GetString("soundStatus")=="OFF")
				{
						
						soundbtn.gameObject.GetComponent<Image>().sprite=soundOff;
				}
			}
				if(PlayerPrefs.GetString("musicStatus")=="ON" || PlayerPrefs.GetString("musicStatus")==string.Empty )
				{
						
						musicbtn.gameObject.GetComponent<Image>().sprite=musicOn;
						musicControl.GetComponent<AudioSource>().enabled=true;
				}
				else
				{
						if(PlayerPrefs.GetString("musicStatus")=="OFF")
						{
						
								musicbtn.gameObject.GetComponent<Image>().sprite=musicOff;
						musicControl.GetComponent<AudioSource>().enabled=false;
				}
		}
				
	}
	
	// Update is called once per frame
	void Update () {
		// Escape toggles the quit panel; the ADManager calls run only when the panel opens.
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			if(!Quit.activeInHierarchy)
			{
				Quit.SetActive (true);
                ADManager.BackPress();
                ADManager.ShowBanner(2);
			}
			else if(Quit.activeInHierarchy)
			{
				Quit.SetActive (false);
			}
		}
	}
}
