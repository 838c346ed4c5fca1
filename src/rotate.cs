using UnityEngine;

public class rotate : MonoBehaviour {

	public int speed = 10;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.eulerAngles += new Vector3 (0, 0, speed) * Time.deltaTime;
	}
}
