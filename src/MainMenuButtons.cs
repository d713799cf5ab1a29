/*
 * Main menu button handlers: Start restores normal game speed, and both mission buttons reset
 * saved progress before loading the same scene.
 */
using UnityEngine;
public class MainMenuButtons : MonoBehaviour {
	// Use this for initialization
	void Start () {
	// Time.timeScale is global and survives scene loads, so it is set back to 1 here.
	Time.timeScale = 1;
	}
	public void StartNewMission(){
		PlayerPrefs.SetInt("CompletedLevels",0);
		Application.LoadLevel("LevelInto");
	}
	public void ContinueMission(){
		// Writes 0, as StartNewMission does, so both buttons begin with no completed levels.
		PlayerPrefs.SetInt("CompletedLevels",0);
		Application.LoadLevel("LevelInto");
	}
	public void MoreGames(){
	Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
	}
	public void QuitGame(){
	Application.Quit();
	}
}
