/*
 * Tracks the player's health and kill count, spawns a new soldier on each kill, and ends the
 * mission by setting time scale to 0 and raising one of three flags. Update checks for death and
 * the kill target and refreshes two GUI texts. OnGUI reads the flags to draw the matching dialog,
 * or else fades a full-screen hit overlay. Each dialog button sets time scale back to 1 before it
 * loads a scene or resumes play.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {
public float MaxHealth = 100;
private float CurrentHealth;
public float RedHitAlpha = 1;
public Texture2D HitTexture;

/// <summary>
/// Reset to RedHitAlpha on each hit and lowered by frame time on every OnGUI call, so the overlay
/// fades out.
/// </summary>
private float ActualHitAlpha;
public GameObject soldier1; 
public GameObject soldier2;
public GameObject soldier3;
public GameObject soldier4;
public GameObject soldier5;
public GameObject soldier6;
public GameObject soldier7;
public GameObject soldier8;
public GameObject soldier9;
public GameObject soldier10;
public GameObject soldier11;
public GameObject soldier12;

public GUIText ia;
public GUIText PlayerKilled;

public bool LevelCompleted;
public bool LevelFailed;
public bool QuitMission;

public Texture2D TLevelCompleted;
public Texture2D TLevelFailed;
public Texture2D TQuitMission;
public Texture2D TmainMenu;
public Texture2D TStartAgain;
public Texture2D TNextMission;

public Texture2D TQuit;
public Texture2D TContinue;

public Texture2D TRestart;

public GUIStyle frameStyle;
public GUISkin guiSkin;

/// <summary>
/// Counts calls to GenerateEnemy; a count of 20 completes the level.
/// </summary>
private int killed;

/// <summary>
/// Whole-number health shown in ia as a percentage. Each deduction is truncated, so 100 - 7.6 gives
/// 92.
/// </summary>
private int health;

void Start() {
	CurrentHealth = MaxHealth;
	killed = 0;
	health = 100;
}

void Update() {
 // Update keeps running when time scale is 0, so while health stays at or below zero these flags
 // are set again on every frame.
 if(CurrentHealth <= 0) {
  CurrentHealth = 0;
  health = 0;
  Time.timeScale = 0;
  LevelCompleted = false;
  LevelFailed = true;
  QuitMission = false;
 }
 
 
 // Also records level completion in PlayerPrefs before pausing.
 if(killed == 20) {
  PlayerPrefs.SetInt("CompletedLevels", 1);
  Time.timeScale = 0;
  LevelCompleted = true;
  LevelFailed = false;
  QuitMission = false;
 }
 

 
 PlayerKilled.text = "" + killed;
 ia.text = health + "%";
}

public void AdjustPlayerHealth(float damage) {
 CurrentHealth -= damage;
 ActualHitAlpha = RedHitAlpha;
 health = (int)(health - damage);
}

void OnGUI() {
	// Enable to show the Dialog
	GUI.skin = guiSkin;
	// When QuitMission is false, the hit overlay is drawn after any completed or failed dialog in
	// the same pass.
	if(LevelCompleted) {
		ShowLevelCompletedDialog();
	}	
	if(LevelFailed) {
		ShowLevelFailedDialog();
	}
	if(QuitMission) {
		ShowQuitMissionDialog();
	}else{
		ActualHitAlpha -= Time.deltaTime;
		GUI.color = new Color(1,1,1,ActualHitAlpha);
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), HitTexture);
	}
}



/// <summary>
/// Each call counts one kill and spawns one prefab at this transform. Integer Random.Range excludes
/// its upper bound, so the first ten kills pick soldier1–4. From the 11th kill on, Range(5, 13)
/// picks soldier5–12.
/// </summary>
public void GenerateEnemy()
{
	killed++;
	
	int soldierNumber=0;
	if(killed<=10)
	{
		soldierNumber = Random.Range(1, 5);	
	}else{
		soldierNumber = Random.Range(5, 13);	
	}
	
	
	if(soldierNumber == 1)
	{
		Instantiate(soldier1, this.transform.position, this.transform.rotation);
	}
	if(soldierNumber == 2)
	{
		Instantiate(soldier2, this.transform.position, this.transform.rotation);
	}
	if(soldierNumber == 3)
	{
		Instantiate(soldier3, this.transform.position, this.transform.rotation);
	}
	if(soldierNumber == 4)
	{
		Instantiate(soldier4, this.transform.position, this.transform.rotation);
	}
	if(soldierNumber == 5)
	{
		Instantiate(soldier5, this.transform.position, this.transform.rotation);
	}
	if(soldierNumber == 6)
	{
		Instantiate(soldier6, this.transform.position, this.transform.rotation);
	}
	if(soldierNumber == 7)
	{
		Instantiate(soldier7, this.transform.position, this.transform.rotation);
	}
	if(soldierNumber == 8)
	{
		Instantiate(soldier8, this.transform.position, this.transform.rotation);
	}
	if(soldierNumber == 9)
	{
		Instantiate(soldier9, this.transform.position, this.transform.rotation);
	}
	if(soldierNumber == 10)
	{
		Instantiate(soldier10, this.transform.position, this.transform.rotation);
	}
	if(soldierNumber == 11)
	{
		Instantiate(soldier11, this.transform.position, this.transform.rotation);
	}
	if(soldierNumber == 12)
	{
		Instantiate(soldier12, this.transform.position, this.transform.rotation);
	}
}

/// <summary>
/// Clears the other two flags, so only the quit dialog shows.
/// </summary>
public void OnQuitMission()
{
	Time.timeScale = 0;
	LevelCompleted = false;
	LevelFailed = false;
	QuitMission = true;
}

public void ShowQuitMissionDialog()
{
	
	// Draw Dialog Box. 
	GUI.Box (new Rect (Screen.width/2-150, Screen.height/2-100, 300, 200), TQuitMission, frameStyle);
	
	
	
	if (GUI.Button (new Rect (Screen.width/2-100, (Screen.height/2-60),85,50), TQuit)) {
		
		Time.timeScale = 1;
		Application.LoadLevel("FirstScene");
	}
	
	// Continue clears every flag and restores time, returning to play.
	if (GUI.Button (new Rect (Screen.width/2-25, (Screen.height/2-60),150,50), TContinue)) {
		
		Time.timeScale = 1;
		LevelCompleted = false;
		LevelFailed = false;
		QuitMission = false;
	}
	
	if (GUI.Button (new Rect (Screen.width/2-75, (Screen.height/2-10),150,50), TmainMenu)) {
		Time.timeScale = 1;
		LevelCompleted = false;
		LevelFailed = false;
		QuitMission = true;
		Application.LoadLevel("FirstScene");
	}
}


// Shows Dialog when player complete the level.
public void ShowLevelCompletedDialog()
{
	// Draw Dialog Box. 
	GUI.Box (new Rect (Screen.width/2-150, Screen.height/2-100, 300, 200), TLevelCompleted, frameStyle);
	
	if (GUI.Button (new Rect (Screen.width/2-75, (Screen.height/2-60),150,50), TNextMission)) {
		
		Time.timeScale = 1;
		Application.LoadLevel("LevelInto");
	}
	

	
	if (GUI.Button (new Rect (Screen.width/2-75, (Screen.height/2-10),150,50), TmainMenu)) {
		Time.timeScale = 1;
		Application.LoadLevel("FirstScene");
	}
}


// Shows failed Dialog.

public void ShowLevelFailedDialog()
{
	
	// Draw Dialog Box.
	GUI.Box (new Rect (Screen.width/2-150, Screen.height/2-100, 300, 200), TLevelFailed, frameStyle);
	
	if (GUI.Button (new Rect (Screen.width/2-75, (Screen.height/2-60),150,50), TStartAgain)) {
		Time.timeScale = 1;
		Application.LoadLevel("ZombieScene");
	}
	
	
	
	if (GUI.Button (new Rect (Screen.width/2-75, (Screen.height/2-10),150,50), TmainMenu)) {
		Time.timeScale = 1;
		Application.LoadLevel("FirstScene");
	}
}

}
