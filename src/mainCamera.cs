/*
 * Picks the camera background from a palette and eases the orthographic size for a zoom effect. A
 * player with no games played gets the first color; anyone else gets a random one.
 */
using UnityEngine;

public class mainCamera : MonoBehaviour {

	public Color[] coloresFondo = new Color[6];

	private float cameraSizeIni;
	private bool apliquingEffect;

	// Use this for initialization
	void Start () {
		cameraSizeIni = GetComponent<Camera>().orthographicSize;

		if (dataManager.getPartidasJugadas() < 1) {
			GetComponent<Camera> ().backgroundColor = coloresFondo [0];
		} else {
			cambiarColor ();
		}
	}

	void Update () {
	}

	public void cambiarColor() {
		GetComponent<Camera> ().backgroundColor = coloresFondo [Random.Range (0, coloresFondo.Length)];
	}

	public void deepFieldEffect(float amount) {
		if (amount == 0) {
			apliquingEffect = false;
			GetComponent<Camera> ().orthographicSize = cameraSizeIni;
		} else {
			apliquingEffect = true;
			// A nonzero amount eases the size toward 5 plus the amount on each call, while zero
			// restores the size saved in Start.
			amount = 5 + amount;
			GetComponent<Camera> ().orthographicSize = Mathf.Lerp (GetComponent<Camera> ().orthographicSize, amount, Time.deltaTime);
		}
	}
}
