/*
 * Animates a 20-point LineRenderer as a drifting background line. Start places the points one unit
 * apart in y, from -10 to 9, each at a random x. Update eases every point toward a target taken
 * from the next slot. Two coroutines refresh those targets: every 0.4 s from the current
 * positions, and every 7 s at random.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class linesBg : MonoBehaviour {
	private float minRangeY = -6f;
	private float maxRangeY = 6f;
	private float minRangoX = -7f;
	private float maxRangoX = 7f;
	private float posZ = 5;

	private int puntos = 20;

	private Vector3[] pointsToSet = new Vector3[20];

	void Start () {
		float yPlus = 0;
		for (int i = 0; i < puntos; i++) {
			yPlus = i - 10;

			GetComponent<LineRenderer>().SetPosition(i, new Vector3(UnityEngine.Random.Range(minRangoX, maxRangoX), yPlus, posZ));
		}

		StartCoroutine(slide());
		StartCoroutine(randomSet());
	}
	
	void Update () {
		for (int i = 0; i < puntos-1; i++) {
			// Point i chases target i+1, so shapes shift along the index and the last point is
			// never moved here.
			GetComponent<LineRenderer>().SetPosition(i, Vector3.Lerp (GetComponent<LineRenderer>().GetPosition(i),pointsToSet[i+1],(0.5f * Time.deltaTime)));
		}
	}

	IEnumerator slide(){
		while (true) {
			yield return new WaitForSeconds(0.4f);

			for (int i = 1; i < puntos-1; i++) {
				pointsToSet[i] = GetComponent<LineRenderer>().GetPosition(i);
			}
		}
	}
	IEnumerator randomSet(){
		while (true) {
			yield return new WaitForSeconds(7);

			for (int i = 0; i < puntos; i++) {
				pointsToSet[i] = new Vector3(UnityEngine.Random.Range(minRangoX, maxRangoX), UnityEngine.Random.Range(minRangeY, maxRangeY), posZ);
			}
		}
	}
}
