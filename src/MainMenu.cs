/*
 * Runs the title scene's GUI as a series of screens: an optional stats display, a timed splash
 * image, the main menu with controls and credits panels, a difficulty chooser, and a story image
 * that waits for a key before loading scene 1. Each OnGUI pass picks what to draw from this
 * component's flags, and coroutines flip those flags after fixed delays.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
public Texture2D SplashScreen;
/// <summary>
/// splash_finished gates the main menu; it turns true when the splash delay ends, or at once when
/// no splash texture is assigned.
/// </summary>
private bool splash_on, splash_finished;

private bool story_on, storytime_finished;
public Texture2D StoryScreen;
public float StoryTime=5;

public float SplashTime = 3.0f;

public GUISkin mySkin;
public int Menu_width = 200;
public int Menu_height = 120;

public int Gametitle_width = 100;
public int Gametitle_height = 50;
public Texture2D GameTitle;

public int buttons_space = 10;

public int Controls_width = 400;
public int Controls_height = 180;
public Vector2 scrollViewVector = Vector2.zero;
/// <summary>
/// Show_controls and Show_credit act as 0/1 switches; while either is 1 the main menu is hidden and
/// only that panel and its Return button are drawn.
/// </summary>
public int Show_controls =0;
public string ControlsText="Mab the Witch has added one too many eye of newts\n to her potion and it is about to explode! Help Mab find the appropriate ingredients using the Arrow Keys (or WASD) to put in her potion and avoid catastrophe. Look for the ingredients with the matching colour to the potions steam. Mab may have to mix two (or more) ingredients together before putting them in the potion.";

/// <summary>
/// Once a difficulty is chosen, loadNow keeps the main menu hidden for the rest of the scene.
/// </summary>
public bool loadNow;

public int Show_credit=0;
public string CreditText="Created by Sam Porter\nCreated on Unity 3D\nAn Oakfield Studio Production\nCopywrite 2010\nPlease Enjoy!";
private bool ChooseDifficulty=false;
private int Difficulty;

public int HasStats=0;
public GameObject StatsContoller;
public float StatsTime=5;
public bool stats_on;

public IEnumerator ShowSplashScreen() {
		 yield return new WaitForSeconds(SplashTime);
		 splash_finished=true;
	 }
	 public IEnumerator ShowStoryScreen() {
		 yield return new WaitForSeconds(StoryTime);
		 storytime_finished=true;
	 }

public void load_level(){
	Application.LoadLevel(1);
	
}
/// <summary>
/// Setting HasStats here, before the first OnGUI, holds back the splash until ShowStatsScreen
/// clears it.
/// </summary>
public void Start(){
	if(GameObject.FindWithTag("StatsController")){
	HasStats=1;
	StatsContoller= GameObject.FindGameObjectWithTag("StatsController");
	StatsContoller.SendMessage("ToggleStats");

	}

}
 /// <summary>
 /// ToggleStats is sent again here, matching the call in Start, before the controller object is
 /// destroyed.
 /// </summary>
 public IEnumerator ShowStatsScreen() {
		 yield return new WaitForSeconds(StatsTime);
		 HasStats=0;
	StatsContoller.SendMessage("ToggleStats");
		 Destroy(StatsContoller);
		
	 }

public void OnGUI (){
	  Screen.showCursor = true;
	  Screen.lockCursor = false;
	  GUI.skin = mySkin;
	 
	 
	 // OnGUI can run several times per frame, so stats_on and splash_on make sure each coroutine
	 // starts only once.
	 if(HasStats==1 && !stats_on){
		 stats_on=true;
		 StartCoroutine(ShowStatsScreen());
	 }
	 
	 
	 if (SplashScreen)  {
		 if (!splash_on && !splash_finished && HasStats==0) {
			 splash_on = true;
			StartCoroutine(ShowSplashScreen());
		 }
		 if (splash_on && !splash_finished && HasStats==0){
			 GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), SplashScreen, 
				 ScaleMode.ScaleToFit);
		 }
	 } else {
		 splash_finished = true;
	 }
	 
	 if (StoryScreen){
		 // A difficulty button sets story_on; the image stays up until any key is held, then the
		 // game scene loads.
		 if(story_on){
			 			 GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), StoryScreen, 
				 ScaleMode.ScaleToFit);
				 if(Input.anyKey){
					 story_on=false;
					 load_level();
				 }
		 }
	 } else if (story_on) {
		 // With no story texture assigned, the chosen level must still load.
		 story_on=false;
		 load_level();
	 }
	 
	 // Centres the title and puts its bottom edge at the menu box's top: on an 800x600 screen with
	 // the defaults, X = 400 - 50 = 350 and Y = 300 - 50 - 60 = 190, ending at 240 where the box
	 // starts.
	 int GametitleX =  (Screen.width/2)- (Gametitle_width/2);
	 int GametitleY =  (Screen.height/2)-Gametitle_height-(Menu_height/2);
	 GUI.Label (new Rect(GametitleX,GametitleY,Gametitle_width,Gametitle_height), GameTitle);
	 
	 
	 
	  if(!loadNow && splash_finished && Show_controls==0 && Show_credit==0 && !ChooseDifficulty){ 
	  // Make a group on the center of the screen
	  GUI.BeginGroup (new Rect (Screen.width / 2 - Menu_width / 2, Screen.height / 2 - Menu_height/2, Menu_width, Menu_height));
	  
	  GUI.Box (new Rect (0,0,Menu_width,Menu_height), "Main Menu");
	  // Buttons span 80% of the width with a 10% margin on each side; with the defaults sizeX is
	  // 160 and sizeY is 19.2, so the buttons start at y 29.2, 58.4 and 87.6 inside the 120-high
	  // box.
	  float sizeX =Menu_width-(Menu_width*0.2f);
	  float sizeY =(Menu_height*0.8f)/5;
	  if (GUI.Button (new Rect (Menu_width*0.1f,sizeY+(buttons_space), sizeX, sizeY), "Start")){
		     print ("Clicked Button 1!");
			 if(!loadNow)
		     	ChooseDifficulty=true;
		}
		if(GUI.Button (new Rect (Menu_width*0.1f,sizeY*2+(buttons_space*2), sizeX, sizeY), "Controls")){
	     print ("Clicked Button 2!");
		 if(Show_controls==0){
			 Show_controls=1;
		 }else Show_controls=0;
		}
		if(GUI.Button (new Rect (Menu_width*0.1f,sizeY*3+(buttons_space*3), sizeX, sizeY), "Credits")){
	     print ("Clicked Button 3!");
		 if(Show_credit==0){
			 Show_credit=1;
		 }else Show_credit=0;
		}
		
		
		
	  GUI.EndGroup ();
	  }
	  if(Show_credit==1){
		GUI.Label (new Rect(Screen.width/2-Controls_width/2,Screen.height / 2-Controls_height/2,Controls_width,Controls_height), CreditText);
		if(GUI.Button (new Rect(Screen.width-200,Screen.height-100,100,50), "Return"))
	     Show_credit=0;
	  }
	   if(Show_controls==1){
		   GUI.Label (new Rect(Screen.width/2-Controls_width/2,Screen.height/2-Controls_height/2,Controls_width,Controls_height), ControlsText);
		if(GUI.Button (new Rect(Screen.width-200,Screen.height-100,100,50), "Return"))
	     Show_controls=0;
	  }
	  
	  if(ChooseDifficulty && !story_on){
		  GUI.BeginGroup (new Rect (Screen.width / 2 - Menu_width / 2, Screen.height / 2 - Menu_height/2, Menu_width, Menu_height));
	  
	  GUI.Box (new Rect (0,0,Menu_width,Menu_height), "Choose Difficulty");
	  float sizeX =Menu_width-(Menu_width*0.2f);
	  float sizeY =(Menu_height*0.8f)/5;
	  if (GUI.Button (new Rect (Menu_width*0.1f,sizeY+(buttons_space), sizeX, sizeY), "Simple")){
		  	Difficulty=1;
			// BroadcastMessage sends the level to SetDifficulty handlers on this GameObject and
			// its children.
			BroadcastMessage("SetDifficulty",Difficulty);
			if(!loadNow)
				 loadNow=true;
				// story_on is set whatever loadNow was, and it hides this chooser while the story
				// screen is shown.
				story_on=true;
		}
		if(GUI.Button (new Rect (Menu_width*0.1f,sizeY*2+(buttons_space*2), sizeX, sizeY), "Normal")){
	     Difficulty=2;
			BroadcastMessage("SetDifficulty",Difficulty);
			if(!loadNow)
				 loadNow=true;
			story_on=true;
		}
		if(GUI.Button (new Rect (Menu_width*0.1f,sizeY*3+(buttons_space*3), sizeX, sizeY), "Hard")){
	    Difficulty=3;
			BroadcastMessage("SetDifficulty",Difficulty);
		if(!loadNow)
			 loadNow=true;
			story_on=true;
		}
		
		
		
	  GUI.EndGroup ();
					  // This button comes after EndGroup, so it uses screen coordinates.
					  if(GUI.Button (new Rect(Screen.width-200,Screen.height-100,100,50), "Return"))
				     ChooseDifficulty=false;
		  
	  }
	 
}
}
