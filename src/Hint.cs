using UnityEngine;
[System.Serializable]
public class Hint : MonoBehaviour {
	/** Height of text*/
	public  int Hint_height=20;
	/** Width of text*/
	public  int Hint_width=100;
	/** How far up text rests from the bottom of the screen*/
	public  int Hint_BottomUp=100;
	/** Strings displayed when player gets close to a weapon*/
	public  string Hint_str="Press 'Activate' (Default E) to pick up a gun";
	void  OnGUI (){
		var player = GameObject.FindGameObjectWithTag("Player");
		if (player){
			var distance=Vector3.Distance(player.transform.position, this.transform.position);
			// Shown only within one unit of the player, centred horizontally.
			if (distance<1){
				GUI.Label (new Rect (Screen.width/2-Hint_width/2, Screen.height-Hint_BottomUp, Hint_width, Hint_height), Hint_str);
			}
		}
	}
}
