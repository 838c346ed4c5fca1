/*
 * Runs the same sliding-history beat test as beatDetect, but loudness is the sum of three low bins
 * from a 1024-bin Hamming-windowed spectrum of channel 0, and only 4 frames are kept.
 */
using UnityEngine;
using System.Collections;

public class beatDetector2 : MonoBehaviour {
	
	public GameObject gameManager;
	AudioSource aus;
	float [] samples;
	float[] pasVolume;
	
	// Use this for initialization
	void Start () {
		
		aus = GetComponent<AudioSource>();
		samples = new float[4096];
		// With four slots, the threshold is the maximum of the previous three frames.
		pasVolume = new float[4];
		
		
		for (int i = 0; i< pasVolume.Length; i++)
		{
			pasVolume[i] = 0.0f;
		}
		
		StartCoroutine (controlPasVolume());
	}
	
	// Update is called once per frame
	void Update () {
		
		//Detección Vox con FFT
		
		float[] spectrum = gameObject.GetComponent<AudioSource>().GetSpectrumData(1024,0,FFTWindow.Hamming);
		// Each bin spans half the output sample rate divided by 1024, so at 48 kHz bins 2 to 4
		// cover about 47 to 117 Hz.
		float volumenActual = spectrum[2]+spectrum[3]+spectrum[4];
		
		for (int i = 0; i< pasVolume.Length-1; i++)
		{
			pasVolume[i] = pasVolume[i+1];
		}
		
		pasVolume [pasVolume.Length-1] = volumenActual;
		
		
		float umbral= 0.0f;
		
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
