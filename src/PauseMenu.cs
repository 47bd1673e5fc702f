/*
 * Toggles a pause menu with Escape: Update freezes or resumes game time and sends ToggleMouse to
 * this GameObject, and OnGUI draws the Restart, Controls and Exit buttons only while paused.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

public GUISkin mySkin;

public int Menu_width = 100;
public int Menu_height = 120;

public int buttons_space = 10;

private bool visible;
public void  Start (){
	visible=false;
}
public void  OnGUI (){
	  
	if (visible==true){
	 GUI.skin = mySkin;
	 GUI.BeginGroup (new Rect (Screen.width / 2 - Menu_width / 2, Screen.height / 2 - Menu_height/2, Menu_width, Menu_height));
	  GUI.Box (new Rect (0,0,Menu_width,Menu_height), "Main Menu");
	  float sizeX =Menu_width-(Menu_width*0.2f);
	   float sizeY =(Menu_height*0.8f)/5;
	  if (GUI.Button (new Rect (Menu_width*0.1f,sizeY+(buttons_space), sizeX, sizeY), "Restart")){
		     print ("Clicked Button 1!");
			 // timeScale is global and would stay 0 after the load, so it is reset first.
			 Time.timeScale=1;
		    Application.LoadLevel(1);
		}
		if(GUI.Button (new Rect (Menu_width*0.1f,sizeY*2+(buttons_space*2), sizeX, sizeY), "Controls"))
	      print ("Clicked Button 2!");
		if(GUI.Button (new Rect (Menu_width*0.1f,sizeY*3+(buttons_space*3), sizeX, sizeY), "Exit")){
	     print ("Clicked Button 3!");
		 Application.Quit();
		
		}
		
		
		
	  GUI.EndGroup ();
  }
	  
}

public void Update(){
	if (Input.GetKeyDown(KeyCode.Escape))
	if(visible==false){
		visible=true;
		Time.timeScale=0;
		SendMessage("ToggleMouse");
		
	}else{
		visible=false;
		Time.timeScale=1;
		SendMessage("ToggleMouse");
	}
}
}
