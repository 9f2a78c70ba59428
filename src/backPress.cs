/*
 * When Escape is pressed, loads the mainMenu scene, then requests the main-menu ad.
 */
using UnityEngine;

public class backPress : MonoBehaviour {
    void Start() {
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.LoadLevel("mainMenu");
            AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        }
    }
}
