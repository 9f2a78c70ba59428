/*
 * Handles HUD buttons: reloading the current scene, returning to mainMenu with a main-menu ad, and
 * toggling every AudioSource found at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudController : MonoBehaviour {
    public AudioSource[] allAudioSources;
    public bool sound = true;

    void Start () {
        AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        // Collected once here, so sources created later are untouched by the sound toggle.
        allAudioSources = FindObjectsOfType<AudioSource>();
    }

    void Update () {
    }

    public void OnRestartButtonClicked() {
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void OnHomeButtonClicked() {
        AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
        Application.LoadLevel("mainMenu");
    }

    public void OnSoundButtonClicked() {
        if (sound) {
            sound = false;
            foreach (AudioSource audiosource in allAudioSources) {
                audiosource.Stop();
            }
        }
        else {
            // Play restarts every collected source from the beginning, including ones not playing
            // before the toggle.
            foreach (AudioSource audiosource in allAudioSources) {
                audiosource.Play();
            }
            sound = true;
        }
    }
}
