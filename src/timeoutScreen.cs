/*
 * Shows the time-out panel once finishCollision enables this component, hides the on-screen
 * driving controls, and routes the panel's buttons to restart the current level, the main menu or
 * level select.
 */
using UnityEngine;

public class timeoutScreen : MonoBehaviour {
	
	public GUIStyle bgbox;
	public GUIStyle resbutton;
	public GUIStyle exitbutton;
	
	
	public GameObject timeOutPanel;

	// Use this for initialization
	void Start () {
	
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		
		timeOutPanel.SetActive(true);
		
		// These lookups are not null-checked, so every tagged control must exist in the scene when
		// the time runs out.
		GameObject conbut1 = GameObject.FindGameObjectWithTag("Direction");
		conbut1.SetActive(false);
		GameObject conbut2 = GameObject.FindGameObjectWithTag("GasPedalTag");
		conbut2.SetActive(false);
		GameObject conbut3 = GameObject.FindGameObjectWithTag("FrenPedalTag");
		conbut3.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () {
	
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
}
