/*
 * Draws the HUD on every GUI pass. Health from the Player's Health component goes at the bottom
 * left. The grenade count goes at the bottom center when above zero. When PlayerChangeGuns has a
 * current gun, its ammo_loaded goes at the bottom right, with a centered crosshair unless the
 * scope is on. Grenade and scope state come from the MainCamera-tagged object, and every lookup is
 * repeated on each call.
 */
using UnityEngine;

public class PlayerHud : MonoBehaviour {

public GUISkin mySkin;
public string HealthFieldString = "HEALTH: ";
public int health_height = 20; 
public int health_width = 100;
public int health_gap = 20;
public string GrenadeFieldString = "Grenades: ";
public string AmmoFieldString = "Ammo: ";
public int Ammo_height = 20; 
public int Ammo_width = 100;
public int Ammo_gap = 20;
public int Crosshair_width = 50; 
public int Crosshair_height = 50;
public Texture2D CrosshairTexture;

void OnGUI () {
	GameObject player = GameObject.FindGameObjectWithTag("Player");
	Health HealthScript = (Health) player.GetComponent("Health");

	GUI.skin = mySkin;

	GUI.BeginGroup (new Rect (0, Screen.height - health_height, health_width*2+health_gap, health_height));
	GUI.Box(new Rect(0, 0, health_width, health_height), HealthFieldString + HealthScript.health);
	GUI.EndGroup ();

	PlayerChangeGuns  changegunscript = (PlayerChangeGuns) GetComponent(typeof(PlayerChangeGuns));

	GameObject CurrentGun = changegunscript.PlayersGun;
	// The component is found by the string name "GunBase". ammo_loaded is read by reflection,
	// so any component with a public ammo_loaded field works.
	Component currentgunscript = CurrentGun ? CurrentGun.GetComponent("GunBase") : null;
	
	GameObject Player = GameObject.FindGameObjectWithTag("MainCamera");
	PlayerGrenade playergrenadescript = (PlayerGrenade) Player.GetComponent("PlayerGrenade");

	// The grenade box reuses the health size fields and is centered. Width 100 on a 1280-wide
	// screen puts it at x 590.
	if(playergrenadescript.Grenade_ammo > 0)
	GUI.Box(new Rect((Screen.width/2) - (health_width/2), Screen.height - health_height, health_width, health_height), GrenadeFieldString + playergrenadescript.Grenade_ammo);

	if(CurrentGun) {
		object ammoLoaded = currentgunscript.GetType().GetField("ammo_loaded").GetValue(currentgunscript);
		GUI.BeginGroup (new Rect (Screen.width - Ammo_width, Screen.height - Ammo_height, Ammo_width*2+Ammo_gap, Ammo_height));
		GUI.Box(new Rect(0, 0, Ammo_width, Ammo_height), AmmoFieldString + ammoLoaded);
		GUI.EndGroup ();

		PlayerShoot scopecheckscript = (PlayerShoot) Player.GetComponent("PlayerShoot");
		if(!scopecheckscript.scopeOn) {
			// Centered: a 50 by 50 group on a 1920 by 1080 screen starts at 935, 515. The label
			// inside is always 50 by 50, whatever the crosshair size.
			GUI.BeginGroup (new Rect ((Screen.width/2 - (Crosshair_width/2)), (Screen.height/2 - (Crosshair_height/2)), Crosshair_width, Crosshair_height));
	
			GUI.Label(new Rect(0, 0, 50, 50), CrosshairTexture);
			GUI.EndGroup ();
			}
	
		}

	}

}
