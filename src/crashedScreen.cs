/*
 * Shows the crash panel when finishCollision enables this component after a water trigger or a
 * cop-car collision, and routes the panel's buttons to restart the current level, the main menu or
 * level select.
 */
using UnityEngine;

public class crashedScreen : MonoBehaviour {
	
	public GUIStyle bgbox;
	public GUIStyle resbutton;
	public GUIStyle exitbutton;
	public GUIStyle missbutton;
	
	public GameObject crashPanel;

	// Use this for initialization
	void Start () {
	
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		
		crashPanel.SetActive(true);
		
		// Start runs the first time the component is enabled, so the panel and the hiding of the
		// on-screen driving controls happen at the crash; each tag lookup is null-checked.
		GameObject conbut1 = GameObject.FindGameObjectWithTag("Direction");
		if (conbut1 != null) conbut1.SetActive(false);
		GameObject conbut2 = GameObject.FindGameObjectWithTag("GasPedalTag");
		if (conbut2 != null) conbut2.SetActive(false);
		GameObject conbut3 = GameObject.FindGameObjectWithTag("FrenPedalTag");
		if (conbut3 != null) conbut3.SetActive(false);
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
