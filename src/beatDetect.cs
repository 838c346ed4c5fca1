/*
 * Each frame measures output loudness as the RMS of channels 0 and 1, keeps it in a 14-frame
 * sliding history and flags a beat when it matches or beats every earlier frame.
 */
using UnityEngine;
using System.Collections;

public class beatDetect : MonoBehaviour {

	public GameObject gameManager;
	 AudioSource aus;
	float [] samples;
	float[] pasVolume;

	// Use this for initialization
	void Start () {
		
		aus = GetComponent<AudioSource>();
		samples = new float[4096];
		pasVolume = new float[14];
		
		for (int i = 0; i< pasVolume.Length; i++)
		{
			pasVolume[i] = 0.0f;
		}

		StartCoroutine (controlPasVolume());
	}
	
	// Update is called once per frame
	void Update () {
		
		//Detección Vox
		float volumenActual = GetRMS(0) + GetRMS(1);
		
		for (int i = 0; i< pasVolume.Length-1; i++)
		{
			pasVolume[i] = pasVolume[i+1];
		}
		
		pasVolume [pasVolume.Length-1] = volumenActual;
		
		
		float umbral= 0.0f;
		
		// Stopping before the last slot keeps the current value out of its own threshold.
		for (int i = 0; i< pasVolume.Length-1; i++)
		{
			if (pasVolume [i] > umbral)
				umbral = pasVolume [i];
		}
		
		float nivelIndicador = 0.02f;
		if (volumenActual>= umbral)
			nivelIndicador = 0.82f;
	}
	
	IEnumerator controlPasVolume (){
		while(true)
		{
		yield return new WaitForSeconds (0.003f);
		}
	}
	
	float GetRMS (int channel) {
		aus.GetOutputData(samples, channel);
		float sum = 0f;
		foreach(float sample in samples)
		{
			sum += sample * sample;
		}
		
		return Mathf.Sqrt(sum / samples.Length);
	}
}
