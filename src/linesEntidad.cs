/*
 * Moves a line sprite vertically or horizontally, deactivates it once it passes ±10 on either
 * axis, and judges it against a paired object. spawn resets the line for reuse, and tapped records
 * a hit or a miss. If the line passes its pair without a hit, both turn the failure color and the
 * scene manager is told.
 */
using UnityEngine;

public class linesEntidad : MonoBehaviour {

	public int modoLineas; // Mode 0 - Vertical, Mode 1 - Horizontal

	private bool move = true;
	public float speed = 15f;

	public bool fallido;
	public bool acertado;

	public GameObject pareja;

	public Color colorDestructed;
	public Color colorAproved;

	// Update is called once per frame
	void Update () {
		if (move) {
			if(modoLineas == 0) transform.Translate (new Vector2(0,speed) * Time.deltaTime, Space.World);
			if(modoLineas == 1)	transform.Translate (new Vector2(speed,0) * Time.deltaTime, Space.World);
		}

	if (transform.position.y > 10 || transform.position.y < -10 || transform.position.x > 10 || transform.position.x < -10) {
			gameObject.SetActive (false);
		}

		if (pareja != null) {
			if (modoLineas == 0) {
				// A vertical miss is when the line's y is more than 0.4 below its pair's y and no
				// hit was recorded. The fallido flag lets tapFailed fire only once per spawn.
				if (transform.position.y + 0.4f < pareja.transform.position.y && !acertado) {
					gameObject.GetComponent<SpriteRenderer> ().color = colorDestructed;
					pareja.GetComponent<SpriteRenderer> ().color = colorDestructed;
					if (!fallido)
					{
						GameObject.FindObjectOfType<sceneManager>().tapFailed();
					}
					fallido = true;
				}
			}

			if (modoLineas == 1) {
				// The horizontal test uses a 0.03 margin on x and changes colors only through the
				// fallido block below.
				if (transform.position.x + 0.03f < pareja.transform.position.x && !acertado) {
					if (!fallido)
					{
						GameObject.FindObjectOfType<sceneManager>().tapFailed();
					}
					fallido = true;
				}
			}
		}

		if (fallido) {
			gameObject.GetComponent<SpriteRenderer> ().color = colorDestructed;
			if (pareja != null) pareja.GetComponent<SpriteRenderer> ().color = colorDestructed;
		}
	}

	public void spawn(float velToSet, int mode) {
		// Stores 30% of the given value, so 20 gives a speed of 6 units per second. It also clears
		// the pair and both result flags.
		speed = velToSet * 0.3f;
		pareja = null;
		fallido = false;
		acertado = false;

		modoLineas = mode;

		if (modoLineas == 0) transform.eulerAngles = new Vector3 (0, 0, 0);
		if (modoLineas == 1) transform.eulerAngles = new Vector3 (0, 0, 90);
	}

	public void tapped(bool aproved) {
		if (aproved) {
			acertado = true;
			GetComponent<SpriteRenderer>().color = colorAproved;
			pareja.GetComponent<SpriteRenderer> ().color = colorAproved;
		} else {
			fallido = true;
		}
	}
}
