/*
 * Shows a strip of five level numbers around the current level, which it reads from the scene
 * manager. It also marks the cells whose levels have a checkpoint, then plays this object's
 * animation. Start hides the first child and only Shown turns it back on, so Shown must be called
 * before the strip can be seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCountcontainer : MonoBehaviour {

	public GameObject cell1;
	public GameObject cell2;
	public GameObject cell3;
	public GameObject cell4;
	public GameObject cell5;

	public GameObject checkpointText;

	// Use this for initialization
	void Start () {
		transform.GetChild(0).gameObject.SetActive(false);

	}

	public void Shown(){
		transform.GetChild(0).gameObject.SetActive(true);

		sceneManager _scm = FindObjectOfType<sceneManager> ();

		int _actLevel = _scm.getActualLevel();

		// The cells show the actual level minus one through plus three. Each cell needs a child
		// named Text that holds a Text component and a child named backgroundCp.
		cell1.transform.Find ("Text").gameObject.GetComponent<Text> ().text = (_actLevel-1) + string.Empty;
		cell2.transform.Find ("Text").gameObject.GetComponent<Text> ().text = (_actLevel) + string.Empty;
		cell3.transform.Find ("Text").gameObject.GetComponent<Text> ().text = (_actLevel+1) + string.Empty;
		cell4.transform.Find ("Text").gameObject.GetComponent<Text> ().text = (_actLevel+2) + string.Empty;
		cell5.transform.Find ("Text").gameObject.GetComponent<Text> ().text = (_actLevel+3) + string.Empty;

		// Each cell's checkpoint test uses the level one above its label. For actual level 5,
		// cell1 shows 4 but tests level 5.
		if (_scm.CheckIfLevelHaveCheckPoint (_actLevel)) {
			cell1.transform.Find ("backgroundCp").gameObject.SetActive (true);
		} else {
			cell1.transform.Find ("backgroundCp").gameObject.SetActive (false);
		}

		if (_scm.CheckIfLevelHaveCheckPoint (_actLevel + 1)) {
			cell2.transform.Find ("backgroundCp").gameObject.SetActive (true);
			// The separate checkpoint caption follows only the second cell's test, which is for
			// the actual level plus one.
			checkpointText.SetActive(true);
		} else {
			cell2.transform.Find ("backgroundCp").gameObject.SetActive (false);
			checkpointText.SetActive(false);
		}

		if (_scm.CheckIfLevelHaveCheckPoint (_actLevel + 2)) {
			cell3.transform.Find ("backgroundCp").gameObject.SetActive (true);
		} else {
			cell3.transform.Find ("backgroundCp").gameObject.SetActive (false);
		}

		if (_scm.CheckIfLevelHaveCheckPoint (_actLevel + 3)) {
			cell4.transform.Find ("backgroundCp").gameObject.SetActive (true);
		} else {
			cell4.transform.Find ("backgroundCp").gameObject.SetActive (false);
		}

		if (_scm.CheckIfLevelHaveCheckPoint (_actLevel + 4)) {
			cell5.transform.Find ("backgroundCp").gameObject.SetActive (true);
		} else {
			cell5.transform.Find ("backgroundCp").gameObject.SetActive (false);
		}
			
		GetComponent<Animation> ().Play ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
