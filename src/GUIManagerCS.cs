/*
 * Each frame, shows or hides the HUD, pause menu, both game-over panels, the VHS background and
 * the two sign objects to match GameManager's phase and pause state. It also switches the camera
 * and its post-processing. Start hides every overlay and copies GameManager's time scale. Update
 * also turns Escape, gamepad Start and Cancel into GameManager.Pause calls. Update does nothing
 * until both GameManager and GamepadManager instances exist.
 */
using UnityEngine;
using UnityEngine.PostProcessing; 
public class GUIManagerCS : MonoBehaviour {
	//Public
	public GameObject gameOverPhaseOne; 
	public GameObject gameOverPhaseTwo; 
	public GameObject hud;
	public GameObject pauseMenu; 
	public GameObject VHSBg;
    public GameObject varoitusmerkki;
    public GameObject kieltomerkki;
    //Private
    Camera myCam; 
	/// <summary>
	/// When true, keeps the HUD hidden even during Playing and Tutorial.
	/// </summary>
	bool hiddenHUD;
    PostProcessingBehaviour behaviour;
    void Start() {
        behaviour = GetComponent<PostProcessingBehaviour>();
        myCam = GetComponent<Camera>();
		gameOverPhaseOne.SetActive (false);
		gameOverPhaseTwo.SetActive (false); 
        varoitusmerkki.SetActive(false);
        kieltomerkki.SetActive(false);
		pauseMenu.SetActive (false);
		VHSBg.SetActive (false);
		// Unlike Update, Start has no null check, so GameManager.Instance must already exist when
		// this component starts.
		Time.timeScale = GameManager.Instance.getCurrentTimeScale (); 
	} 
	void Update() {
		if (GameManager.Instance == null || GamepadManager.Instance == null) {
			return; 
		} 
		if (myCam && GameManager.Instance != null) {
			// The camera renders only while photo mode is off.
			myCam.enabled = !GameManager.Instance.isPhotoMode (); 
		}
		if (GameManager.Instance.currentPhase == GameManager.GamePhase.Playing || GameManager.Instance.currentPhase == GameManager.GamePhase.Tutorial) {
			if (!hiddenHUD) {
				hud.SetActive (true);
			} else {
				hud.SetActive (false);
			}
		} else {
			hud.SetActive (false);
		}
		if (GameManager.Instance.currentPhase == GameManager.GamePhase.GameOverPhaseTwo ||
			GameManager.Instance.currentPhase == GameManager.GamePhase.CreditsPhaseTwo || 
			GameManager.Instance.isPaused) {
			// The VHS background and post-processing share one condition: on in GameOverPhaseTwo,
			// CreditsPhaseTwo or any pause, off otherwise.
			VHSBg.SetActive (true);
            behaviour.enabled = true;
        } else {
			VHSBg.SetActive (false);
            behaviour.enabled = false;
        }
		//Game Over Phase 1
		if (GameManager.Instance.currentPhase == GameManager.GamePhase.GameOverPhaseOne ||
			GameManager.Instance.currentPhase == GameManager.GamePhase.CreditsPhaseOne) {
			gameOverPhaseOne.SetActive (true); 
		} else {
			gameOverPhaseOne.SetActive (false);
		}
		//Game Over Phase 2
		if (GameManager.Instance.currentPhase == GameManager.GamePhase.GameOverPhaseTwo ||
			GameManager.Instance.currentPhase == GameManager.GamePhase.CreditsPhaseTwo) {
			gameOverPhaseTwo.SetActive (true); 
		} else {
			gameOverPhaseTwo.SetActive (false);
		}
		//Pausing
		if (Input.GetKeyDown (KeyCode.Escape) || GamepadManager.Instance.StartButton () ||
			(GameManager.Instance.getPauseStatus() && GamepadManager.Instance.Cancel ())) {
			// Cancel counts only while getPauseStatus is true, while Escape and Start count at any
			// time; in photo mode none of them reaches Pause.
			if (!GameManager.Instance.isPhotoMode ()) {
				GameManager.Instance.Pause ();
			}
		}
		//Show Pause Menu
		if (GameManager.Instance.isPaused && !GameManager.Instance.isPhotoMode()) {
			pauseMenu.SetActive (true); 
		} else {
			pauseMenu.SetActive (false); 
		}

        # region Chain Messages
        //Varoitusmerkki
        if (!GameManager.Instance.isPaused && !GameManager.Instance.isGameOver() && GameManager.Instance.isWarned())
        {
            // Both signs are suppressed while paused or after game over, whatever isWarned or
            // isProhibited return.
            varoitusmerkki.SetActive(true);
        }
		else
		{
			varoitusmerkki.SetActive(false);
		}
		//Kieltomerkki
		if (!GameManager.Instance.isPaused && !GameManager.Instance.isGameOver() && GameManager.Instance.isProhibited())
		{
			kieltomerkki.SetActive(true);
		}
		else
		{
			kieltomerkki.SetActive(false);
		}
		# endregion
	}
}
