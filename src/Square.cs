/*
 * Spins the object about its z axis every frame at a clamped speed and, when its entidad has a
 * partner, sets the partner's angle from its own angle and the gap between their x scales. spawn
 * picks a new random speed, direction and starting angle.
 */
using UnityEngine;
using UnityEngine.UI;



public class Square : MonoBehaviour {
	//CUADRADOS
	public float velToRotate = 10;

	void Start () {
	
	}
	

	void Update () {
		// Speed is held to -30..30 degrees per second, even if set from outside.
		velToRotate = Mathf.Clamp (velToRotate, -30, 30);
		transform.Rotate (new Vector3 (0,0,velToRotate) * Time.deltaTime);
		if(gameObject.GetComponent<entidad>().pareja!=null){
			float dif =Mathf.Abs( transform.localScale.x - gameObject.GetComponent<entidad>().pareja.transform.localScale.x);
			// With equal scales dif is 0 and the partner matches this angle exactly. With z=90 and
			// dif=0.5 the partner gets 90 - 45 = 45.
			gameObject.GetComponent<entidad>().pareja.transform.eulerAngles = transform.eulerAngles + new Vector3(0,0,transform.eulerAngles.z  * -dif)
;
		}
	}


	public void spawn(){
		velToRotate = Random.Range (3f, 20f);
		int random = Random.Range (0, 100);
		print (random);
		// Only 61..99 pass, so about 39% of spawns spin the other way.
		if(random > 60){
			velToRotate = -velToRotate;
		}
		transform.eulerAngles = new Vector3 (0, 0, Random.Range(0,360));
	}

}
