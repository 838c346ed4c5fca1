/*
 * Switches between the main menu and in-game canvases, with state 0 for the menu and 1 for play.
 * updateState plays the in and out animations and deactivates the hidden canvas after two seconds.
 * Entering play recolors the camera and calls startNewGame(1) on the sceneManager on this object,
 * while returning to the menu turns generation off. endGame goes back to the menu, shows the
 * statistics and refreshes the checkpoint label. Pressing Escape opens a quit confirmation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class menuManager : MonoBehaviour {

	public GameObject mainMenuPatentCanvas;
	public GameObject deadStatistics;
	public GameObject inGameParentCanvas;
	public GameObject betaInfoMessages;
	public GameObject confirmacionSalirCanvas;

	public GameObject levelCheckpoint;

	private int state = 0; //menu - inGame

	// Use this for initialization
	void Start () {
		updateState(0);
		deadStatistics.SetActive (false);

		if (dataManager.getPartidasJugadas () < 1) {
			betaInfoMessages.SetActive (true);
		}

		dataManager.checkGameVersion ();
		print (Application.persistentDataPath);

		// This label shows the stored checkpoint level, and endGame sets it again so it stays
		// current after a run.
		levelCheckpoint.transform.Find ("Text").gameObject.GetComponent<Text> ().text = dataManager.getLevelCheckpoint () + string.Empty;
	}

	void Update() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			mostrarConfirmacionSalir ();
		}
	}

	public void updateState(int _stateUp) {
		state = _stateUp;

		switch (state) {
			case 0:
				mainMenuPatentCanvas.SetActive(true);
				GetComponent<sceneManager>().generar = false;
				mainMenuPatentCanvas.GetComponent<Animation> ().Play ("mainMenuIn"); //Play in.
				inGameParentCanvas.GetComponent<Animation> ().Play ("inGameShake"); //Play shake.
				StartCoroutine(desactivateInGame());
			break;
			case 1:
				print ("Play!");
				inGameParentCanvas.SetActive(true);
				inGameParentCanvas.GetComponent<Animation> ().Play ("inGameIn"); //Play in.
				mainMenuPatentCanvas.GetComponent<Animation> ().Play ("mainMenuOut"); // Play out.
				StartCoroutine (desactivateMenu ());
				FindObjectOfType<mainCamera> ().cambiarColor ();
				GetComponent<sceneManager>().startNewGame(1);
			break;
		}
	}
	IEnumerator desactivateMenu () {
		yield return new WaitForSeconds (2f);
		mainMenuPatentCanvas.SetActive (false);
	}

	IEnumerator desactivateInGame () {
		yield return new WaitForSeconds (2f);
		// Checks state because play may start again during the two-second wait, and without this
		// check the game canvas in use would be hidden.
		if (state == 0)
		inGameParentCanvas.SetActive (false);
	}

	public void endGame () {
		updateState (0);
		deadStatistics.SetActive (true);

		levelCheckpoint.transform.Find ("Text").gameObject.GetComponent<Text> ().text = dataManager.getLevelCheckpoint () + string.Empty;
	}

	public void playBtn () {
		updateState (1);
	}

	private void mostrarConfirmacionSalir() {
		confirmacionSalirCanvas.SetActiveRecursively(true);
		confirmacionSalirCanvas.GetComponent<Animation> ().Play (); // Play in.
	}

	public void exitButtonsConfirmation(int option) {
		// Option 0 closes the confirmation, and any other value quits the application.
		if (option == 0) {
			confirmacionSalirCanvas.SetActiveRecursively (false);
		}else{
			Application.Quit ();
		}
	}

	public void okInfoBeta() {
		betaInfoMessages.SetActive (false);
	}
}
