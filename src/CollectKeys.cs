/*
 * Five key flags: GainKey sets the flag for numbers 1 to 5 and ignores other numbers, and
 * RemoveKeys clears all five.
 */
using UnityEngine;

public class CollectKeys : MonoBehaviour {

/// <summary>
/// Starts true, so key 1 is held until RemoveKeys runs.
/// </summary>
public bool hasKey1 = true;
public bool hasKey2;
public bool hasKey3;
public bool hasKey4;
public bool hasKey5;

void GainKey (int key) {
	if(key == 1) hasKey1 = true;
	if(key == 2) hasKey2 = true;
	if(key == 3) hasKey3 = true;
	if(key == 4) hasKey4 = true;
	if(key == 5) hasKey5 = true;
	}

void RemoveKeys () {
	print("Removed all Keys");
	hasKey1 = false;
	hasKey2 = false;
	hasKey3 = false;
	hasKey4 = false;
	hasKey5 = false;
	}

}
