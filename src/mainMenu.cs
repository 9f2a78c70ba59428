/*
 * Drives the main menu. On Start it plays the menu audio when ses is set and shows the best coin
 * score saved by finishedScreen, and its button handlers load level select or the test drive
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainMenu : MonoBehaviour {


	
	public GUIStyle cscore;
	
	public GUIStyle testdrive;
	
	public GUIStyle missions;
	
	
	public GUIStyle mSound;
	
	int bestScore ;
	
	public Text currenCoins;
	
	public bool ses = true;
	
	// Use this for initialization
	
	
	void Start () {
		
		bestScore = PlayerPrefs.GetInt ("coinScore");
		
		
		if (ses) {
			audio.Play();	
		}
		

		currenCoins.text = "" + bestScore;
		
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	
	void OnGUI () {
		
		
		
		
	}
	
	public void OnPlayButtonClicked () {
		
		
		
		Application.LoadLevel ("levelSelectMenu");
		
		 
		
	}
	
	public void OnTestDriveButtonClicked () {
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		
		Application.LoadLevel("testdrive");
		
		
	}
	
	
	
	 
	
	
}
