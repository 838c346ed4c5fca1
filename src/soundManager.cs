/*
 * Each frame ties the backing rhythm's pitch to progresoNivel and fades in the drum roll past 0.7
 * progress, while playSound starts the tap or level-up clip by name.
 */
using UnityEngine;

public class soundManager : MonoBehaviour
{

	public AudioSource tapSound;
	public AudioSource levelUp;
	public AudioSource sonidoRitmoProgreso;
	public AudioSource redoble;

	public float progresoNivel;

	void Start ()
	{
		
	}

	void Update ()
{

		//Progreso Nivel
		sonidoRitmoProgreso.pitch = (progresoNivel * 1.4f);
		if (progresoNivel > 0.7f)
						 {
		redoble.mute = false;
		// Progress 0.9 gives volume 0.2.
		redoble.volume = progresoNivel - .7f;
		}

		else {redoble.mute = true;}


}

	public void playSound (string name)
	{
		switch (name) {
		//Selector tap
		case "tap":
						tapSound.Play ();
						break;
		//Sonido de subida de nivel
		case "levelUp":
				 		levelUp.Play ();
						break;
		default:
						break;
				}
	}
	}
