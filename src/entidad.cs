/*
 * Grows or shrinks one shape by speed and compares its scale with its partner's. A miss is
 * reported to sceneManager once. Three rising clicks play as the scales close in, and hit or miss
 * colours both shapes. spawn resets the state for reuse, and tapped records whether a tap hit.
 */
using UnityEngine;

public class entidad : MonoBehaviour {
	
	public float speed = 15;
	private bool move = true;
	public bool fallido;
	public bool acertado;
	public GameObject pareja;
	public Color colorDestructed;
	public Color colorAproved;
	private int metronomeCLicks;

	void Update () {
		if (move) {
			// The rate is speed*0.03 per second. At 15 that is 0.45 per second, so growing from 0
			// to 1.18 takes about 2.6 s.
			transform.localScale = transform.localScale + new Vector3(speed,speed) * Time.deltaTime * 0.03f;
		}
		if (transform.localScale.x > 1.18f) {
			gameObject.SetActive(false);
		}
		if (transform.localScale.x < 0) {
			if(acertado){
				gameObject.SetActive(false);
			}
			if(fallido){
				// A failed shape that is still growing is reversed at half rate, for example 15
				// becomes -7.5. It then shrinks past -1.2 and deactivates, and dropping the
				// partner stops all further checks.
				speed =speed>0? speed * -0.5f:speed;
				pareja = null;
			}
			if(transform.localScale.x < -1.2){
				gameObject.SetActive(false);
			}
		}

		if (pareja != null) {
			// Falling more than 0.03 below the partner counts as a miss. The fallido guard makes
			// tapFailed fire only once.
			if( transform.localScale.x  + .03f < pareja.transform.localScale.x && !acertado ){

				if(!fallido){

				FindObjectOfType<sceneManager>().tapFailed();
				}
				fallido=true;
			}
			if(!acertado){

			float dif = Mathf.Abs (transform.localScale.x -pareja.transform.localScale.x) ;
			// Each click needs the count left by the one before, so each plays at most once per
			// spawn, in order.
			if(dif < .2 && metronomeCLicks==0){
					print("YEPALE");
					gameObject.GetComponent<AudioSource>().pitch = 1;
					gameObject.GetComponent<AudioSource>().Play();
					metronomeCLicks++;
							}

					if(dif < .1 && metronomeCLicks==1){
						gameObject.GetComponent<AudioSource>().pitch = 1.07f;
						gameObject.GetComponent<AudioSource>().Play();
						metronomeCLicks++;

					}
					if(dif<=.03 && metronomeCLicks==2){
						gameObject.GetComponent<AudioSource>().pitch = 1.15f;
						gameObject.GetComponent<AudioSource>().Play();
						metronomeCLicks++;
					}
				

		}

		}
		if (fallido) {
			gameObject.GetComponent<SpriteRenderer>().color = colorDestructed;

			if(pareja!=null){
				
			pareja.GetComponent<SpriteRenderer>().color = colorDestructed;
			}
		}

	}
	public void spawn(float velToSet){
		speed = velToSet;
		pareja = null;
		fallido = false;
		acertado = false;
		metronomeCLicks = 0;
		// A shrinking shape starts at the 1.18 limit and a growing one starts at 0.
		if (velToSet < 0) {
			transform.localScale = new Vector3(1.18f,1.18f,0);
		} else {
			transform.localScale = new Vector3(0,0,0);
		}
	}

	public void tapped (bool aproved){
		if(aproved){
			acertado = true;

			gameObject.GetComponent<SpriteRenderer>().color = colorAproved;
			// A hit expects pareja to be assigned.
			pareja.GetComponent<SpriteRenderer>().color = colorAproved;
		}else{
			fallido = true;
		}
	}
}
