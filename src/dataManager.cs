/*
 * Static helpers over PlayerPrefs for the save version, the count of games played and the level
 * checkpoint. checkGameVersion can wipe every key and reload the scene, so it should run before
 * the other values are read.
 */
using UnityEngine;

public static class dataManager  {
	private static float gameVersion = 1.11f;
	
	//VERSION
	public static void checkGameVersion(){
		if (PlayerPrefs.HasKey ("gameSavesVersion")) {
			// A mismatch deletes all PlayerPrefs keys, not only those used here.
			if (PlayerPrefs.GetFloat ("gameSavesVersion") != gameVersion) {
				//si son de distinta version Borramos datos y recargamos el nivel.
				PlayerPrefs.DeleteAll();
				Debug.LogWarning ("Borrado datos.");
				// The version key is not rewritten before the reload, so the next call takes the
				// else branch and stores the current version.
				Application.LoadLevel(Application.loadedLevel);
			}

		} else {
			PlayerPrefs.SetFloat ("gameSavesVersion",gameVersion);
		}
	}
	//PARTIDAS
	public static int getPartidasJugadas(){
		if (PlayerPrefs.HasKey ("partidasJugadas")) {
			return PlayerPrefs.GetInt("partidasJugadas");
		} else {
			return 0;
		}
	}
	public static void addPartidasJugadas(){
		// A missing key reads as 0, so the first call stores 1.
		int actual = PlayerPrefs.GetInt ("partidasJugadas");
		PlayerPrefs.SetInt ("partidasJugadas", actual + 1);
	}
	//CHECKPOINT
	public static void setLevelCheckpoint(int l){
		
		PlayerPrefs.SetInt("checkpoint Level",l);
		
	}
	public static int getLevelCheckpoint(){
		if (PlayerPrefs.HasKey ("checkpoint Level")) {
			return PlayerPrefs.GetInt("checkpoint Level");
		}else{
			// With no saved checkpoint the game starts at level 1.
			return 1;
		}
	}
}
