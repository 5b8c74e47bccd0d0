/*
 * Tracks the player's progress through numbered checkpoints and turns a navigation arrow toward
 * the next one, or toward the "Destination" object once all are passed. Reaching a Goal trigger
 * ends the level, but only after the last checkpoint. Hits from Enemy-tagged objects are counted,
 * and the third hit fails the level and puts the player back at the position and rotation captured
 * in Start.
 */
using UnityEngine;
using UnityEngine.UI;
public class checkPointManager : MonoBehaviour {


	public GameObject[] checkpoints;
	private int currentCheckpoint;
		public int currentLevel;

	private Vector3 spawn;
	private Quaternion rotation;
	public GameObject deathParticles;
	private GameObject target;
	public GameObject navigationArrow;
	GameObject parkingPos;
	public GameObject gameManager;
	int count;
	public Text CollisionCount;
	// Use this for initialization
	void Start () {
	
	
		spawn = transform.position;
		rotation = transform.rotation;
		target = checkpoints [0];

		parkingPos = GameObject.Find ("Destination");

	}
	
	// Update is called once per frame
	void Update () {

		if(currentCheckpoint <= checkpoints.Length-1)
		{
					navigationArrow.transform.LookAt (target.transform);
		}
		else
		{
						navigationArrow.transform.LookAt (parkingPos.transform);
		}
		

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "CheckPoint") {
				
			// Checkpoint objects are named by the index of the checkpoint to show next, so
			// entering one named "2" activates checkpoints[2]. A name that is not an integer makes
			// int.Parse throw.
			currentCheckpoint = int.Parse(other.gameObject.name);	
				Destroy (other.gameObject);

				if(currentCheckpoint <= checkpoints.Length-1)
				{
						checkpoints[currentCheckpoint].SetActive(true);
								target = checkpoints[currentCheckpoint];
				}
		}

		if (other.gameObject.tag == "Goal") {
				// The level completes only after passing the checkpoint whose name equals
				// checkpoints.Length; with four checkpoints, the last one must be named "4". Time
				// is restarted so GameManager's fill bar can advance.
				if(currentCheckpoint == checkpoints.Length)
				{
						Time.timeScale =1;
						gameObject.GetComponent<Rigidbody>().isKinematic =true;
						gameManager.GetComponent<GameManager>().Complete();
						

				}
				else
				{
						print ("all checkpoints not cleared");
				}
		}
	}

	void OnCollisionEnter(Collision other)
	{

			if (other.transform.tag == "Enemy") {
					count = count + 1;
			}
		CollisionCount.text =count +"";
			// count goes back to 0 at once, while the failure itself waits one second.
			if (count == 3) {
					Invoke("youFailed",1);
					count =0;
			}

	}

	void youFailed()
	{
		gameManager.GetComponent<GameManager>().Failed();
		Respawn ();
	}
	void Respawn()
	{
		Instantiate (deathParticles, transform.position, Quaternion.identity);
		transform.position = spawn;
		transform.rotation = rotation;

	}




	void LoadNextLevel()
	{
			// Build index 10 quits the application instead of loading the next scene two seconds
			// later.
			if (Application.loadedLevel != 10) {
						Time.timeScale =1;
						gameObject.GetComponent<Rigidbody>().isKinematic =true;
				Invoke("NextLevel",2);
					} else {
					Quit();
					}
	}

	public void NextLevel()
	{
		Application.LoadLevel(Application.loadedLevel+1);
		
	}

	public void Quit()
	{
		Application.Quit();
	}
}
