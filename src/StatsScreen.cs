/*
 * Keeps game statistics and, while StatsScreenOn is set, draws them over a full-screen background.
 * The Add_ methods each raise one count and are reached by message. ToggleStats flips visibility,
 * and ResetScores zeroes every count.
 */
using UnityEngine;

public class StatsScreen : MonoBehaviour {

public Texture2D BackGround;
public GUISkin mySkin;

// Stat Field: Enter Names here
public string Stat1Text = "Total Kills: ";
public string Stat2Text = "HeadShots: ";
public string Stat3Text = "Grenade Kills: ";
public string Stat4Text = "Health Packs Used: ";
public string Stat5Text = "Total Score: ";

public float Kills_score = 0f; 
public int HeadShots_score = 0;
public int Grenade_score = 0;
public int HealthPacks_score = 0;

private float Total_score = 0;

public bool StatsScreenOn = false;

//Function When the game starts
void Awake() {
	DontDestroyOnLoad(this);
}

//Creates the GUI Screen
void OnGUI() {

// The total is recomputed on each GUI pass, and health packs count against it. For example, 5
// kills, 2 headshots, 1 grenade kill and 3 packs give 5.
Total_score = Kills_score + HeadShots_score + Grenade_score - HealthPacks_score;

//Draws the background
if(StatsScreenOn) {
	GUI.skin = mySkin;
	GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), BackGround, ScaleMode.StretchToFill);
	
	GUI.BeginGroup (new Rect (100, 120, 400, 400));

	GUI.Label(new Rect(0, 0, 500, 30), Stat1Text + Kills_score);

	GUI.Label(new Rect(0, 30, 500, 30), Stat2Text + HeadShots_score);

	GUI.Label(new Rect(0, 60, 500, 30), Stat3Text + Grenade_score);

	GUI.Label(new Rect(0, 90, 500, 30), Stat4Text + HealthPacks_score);

	GUI.Label(new Rect(0, 150, 500, 30), Stat5Text + Total_score);

	GUI.EndGroup ();
	}
}

void ToggleStats () {
	if(StatsScreenOn == true)
	StatsScreenOn = false;
	else {
		StatsScreenOn = true;
		}
}

void ResetScores () {
Kills_score = 0;
HeadShots_score = 0;
Grenade_score = 0;
HealthPacks_score = 0;
Total_score = 0; 
}

void StatsPrepareLoad () {
	// Detaching makes this a root object, which DontDestroyOnLoad needs in order to keep it across
	// scene loads.
	transform.parent = null;
}

void Add_Kill () {
Kills_score += 1;
}

void Add_HeadShot () {
HeadShots_score += 1;
}

void Add_Grenade () {
Grenade_score += 1;
}

void Add_HealthPack () {
HealthPacks_score += 1;
	}
}
