/*
 * Runs on the player car: counts down the level time, counts collected coins and decides how the
 * run ends. Hitting the finish collider stops the clock, unlocks the next level for the first
 * three scenes and sets goster on finishedScreen. Touching water or colliding with the cop car
 * stops the clock and enables crashedScreen, and running out of time enables timeoutScreen. Update
 * recomputes the minutes and seconds that OnGUI formats into the HUD text on each GUI pass.
 */
using UnityEngine;
using UnityEngine.UI;

public class finishCollision : MonoBehaviour {
	
	private bool setTimer;
	private float timer;
	public float timerDelay;
	public float timeLeft;
	
	private int min;
	private int sec;
	
	private bool outOfTime;
	private bool runTimer = true;
	public GUIStyle coin;
	public GUIStyle time;
	
	public int coins;
	
	public followWayPoint arabahiz;
	
	public HudController sesler;


	private string levelname;
	public Text coinsCollected;
	public Text timeLeftToFinish;
	
	 	
	void Awake()
	{
		levelname = Application.loadedLevelName;
		
		sesler = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<HudController>();

		arabahiz = GameObject.FindGameObjectWithTag("CopCar").GetComponent<followWayPoint>();

	}
	
	void Start()
	{
		// Levels scene1 to scene15 each get a fixed time limit in seconds; any other level name
		// keeps the timeLeft value set in the inspector.
		if (levelname == "scene1") {
						timeLeft = 80f;						
				}
				
		if (levelname == "scene2") {
						timeLeft = 155f;	
				}
				
		if (levelname == "scene3") {
						timeLeft = 272f;
				}


				
		if (levelname == "scene4") {
						timeLeft = 272f;
				}
				if (levelname == "scene5") {
						timeLeft = 272f;
				}
				
		if (levelname == "scene6") {
						timeLeft = 272f;
				}
				if (levelname == "scene7") {
						timeLeft = 272f;
				}
				
		if (levelname == "scene8") {
						timeLeft = 272f;
				}
				if (levelname == "scene9") {
						timeLeft = 272f;
				}
				
		if (levelname == "scene10") {
				timeLeft = 272f;
				
				}
				
		if (levelname == "scene11") {
						timeLeft = 272f;
				}
				if (levelname == "scene12") {
						timeLeft = 272f;
				}
				
		if (levelname == "scene13") {
						timeLeft = 272f;
				}
				if (levelname == "scene14") {
						timeLeft = 272f;
				}
				if (levelname == "scene15") {
						timeLeft = 272f;
				}
				
	
	}
	
	void Update () {
		if (sesler.sound) {
			
			gameObject.GetComponent<AudioSource>().enabled = true;
			
		}else {
			
			gameObject.GetComponent<AudioSource>().enabled = false;
		
		}
		
		// The cast applies before the division, so timeLeft 155.7 gives min 2 and sec 35; both are
		// taken before this frame's decrement.
		min = (int)timeLeft / 60;
		sec = (int)timeLeft % 60;
		if(runTimer)
		{
			
		
		
			if (timeLeft > 0) 
			{
			
				timeLeft -= Time.deltaTime;
		
				
			}
			else {
				
				timeLeft = 0;
				// OutOfTime clears runTimer, so the countdown stops and this branch runs only once
				// per run.
				OutOfTime();
			}
		}
		
		if(setTimer)
		{
			if(timer < timerDelay)
			{
				timer += Time.deltaTime;

			}
			else{
			
				timer = 0;
			
			}
		}
	
	}
	
	public void OutOfTime()
	{
		outOfTime = true;
		setTimer = true;
		runTimer = false;
		Camera.mainCamera.GetComponent<timeoutScreen>().enabled = true;
	
	}



	void OnTriggerEnter (Collider collider) 
	{
		if(collider.gameObject.name == "finishCollider" )
		{
			if (levelname == "scene1") {
				// The flag for the next scene is written to disk immediately; finishing a level
				// after scene3 unlocks nothing here.
				PlayerPrefs.SetInt ("sahne2",1);		
				PlayerPrefs.Save();				
			}
			
			if (levelname == "scene2") {
				PlayerPrefs.SetInt ("sahne3",1);		
				PlayerPrefs.Save();				
			}
			
			if (levelname == "scene3") {
				PlayerPrefs.SetInt ("sahne4",1);		
				PlayerPrefs.Save();				
			}
			
			runTimer = false;
			Camera.mainCamera.GetComponent<finishedScreen>().goster = true;
			
			
		}
			if(collider.gameObject.tag=="Coins")
		{
			
			// The coin object is destroyed on contact, so each coin is counted once.
			Destroy(collider.gameObject);
			coins ++;
			
			audio.Play();
			
			
		}
		
		if (collider.gameObject.tag == "water") {
			
			runTimer = false;
			Camera.mainCamera.GetComponent<crashedScreen>().enabled = true;
			
		}
		
		
		
			
		
	}
	
	void OnCollisionEnter(Collision collision)
	{
		
		
		if (collision.gameObject.tag == "CopCar") {	
		
		arabahiz.hi =  Vector3.zero;
		runTimer = false;
		
		Camera.mainCamera.GetComponent<crashedScreen>().enabled = true;
		}
		
		 
		
			
	}
	
	void OnGUI () {
			
			coinsCollected.text = "" + coins;
			timeLeftToFinish.text = FormatTime ();
			
	}
	
	/// <summary>
	/// Pads each part to two digits, so min 2 and sec 5 give "02:05"; a minute count of 100 or more
	/// prints in full.
	/// </summary>
	private string FormatTime (){
		
		string time;
		
		if (min < 10) {
			time = "0" + min.ToString () +  ":" ;	
		} else {
			time = min.ToString () +  ":" ;								
		}
		
		if (sec <10) {
			time = time +  "0" + sec.ToString ();
		} else {
			
			time = time +  sec.ToString ();
			
		}
		
		return time;
		
	}
}
