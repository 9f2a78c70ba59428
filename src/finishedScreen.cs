/*
 * Shows the level-complete panel and keeps the best coin score. Each frame it recomputes the score
 * from the player car's coin count and saves it under coinScore when it is above the value read at
 * Start. Once finishCollision sets goster, it shows the panel a single time, hides the driving
 * controls and fills in both scores.
 */
using UnityEngine;
using UnityEngine.UI;

public class finishedScreen : MonoBehaviour {
	
	public GUIStyle bgbox;
	public GUIStyle nextbutton;
	public GUIStyle menubutton;
	public GUIStyle fbbutton;
	
	public GUIStyle score;
	public int tScore;
	public GameObject carrr;
	
	bool notShown = true;
	finishCollision carCollision;

	public int pScore;
	public bool goster;
	
	public GameObject levelFinishScreen;
	

	void Awake () {
		
		}
	
	// Use this for initialization
	void Start () {
		
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		
		carCollision = carrr.GetComponent("finishCollision") as finishCollision;
		pScore = PlayerPrefs.GetInt ("coinScore");
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Each coin is worth 25 points, so 6 coins give 150.
		tScore = carCollision.coins*25;
		
		if (tScore>pScore) {
			
			PlayerPrefs.SetInt ("coinScore",tScore);		
			PlayerPrefs.Save();
			
		}
		
		// notShown limits this block to the first frame in which goster is true.
		if(goster && notShown){
			
			notShown = false;
			levelFinishScreen.SetActive(true);
			Invoke("ShowScore",0.1f);
			
			GameObject conbut1 = GameObject.FindGameObjectWithTag("Direction");
			conbut1.SetActive(false);
			GameObject conbut2 = GameObject.FindGameObjectWithTag("GasPedalTag");
			conbut2.SetActive(false);
			GameObject conbut3 = GameObject.FindGameObjectWithTag("FrenPedalTag");
			conbut3.SetActive(false);
		}
	
	}
	
	public void ShowScore(){
		
		// Child indexes 3 and 4 of the panel must hold Text components for the run score and the
		// stored best score.
		levelFinishScreen.transform.GetChild(3).gameObject.GetComponent<Text>().text = "" + tScore;
		
		levelFinishScreen.transform.GetChild(4).gameObject.GetComponent<Text>().text = "" + pScore;
		
	}
	
	public void ButtonClicked ( string text )
	{
		switch( text ) {
			
		case "PlayAgain" : 
			Application.LoadLevel(Application.loadedLevel);
			break;
			
		case "Home" : 
			Application.LoadLevel("mainMenu");
			AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
			break;
		case "Level" : 
			Application.LoadLevel("levelSelectMenu");
			AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
			break;
		}
		
	}
	
	void OnGUI () {		
	}
}
