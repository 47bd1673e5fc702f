/*
 * Plays numbered commander voice clips through this object's AudioSource and, for some numbers,
 * also triggers spawns. Start fades the music by sending FadeOutMusic to the MainCamera-tagged
 * object, then plays message 1. Other code can call CommanderMessageSend with a number: it fades
 * the music again and plays the matching clip with PlayOneShot, so a new clip does not cut off one
 * still playing. For 2, 3 and 7 it also sends CreateObject to the assigned ObjectCreation
 * transforms.
 */
using UnityEngine;

public class CommanderMessages : MonoBehaviour {
	public float MessageWait = 5.0f;
	public AudioClip CommanderMessage1;
	public AudioClip CommanderMessage2;
	public AudioClip CommanderMessage3;
	public AudioClip CommanderMessage4;
	public AudioClip CommanderMessage5;
	public AudioClip CommanderMessage6;
	public AudioClip CommanderMessage7;
	public AudioClip CommanderMessage8;
	public AudioClip CommanderMessage9;
	public AudioClip CommanderMessage10;
	public AudioClip CommanderMessage11;
	public AudioClip CommanderMessage12;
	public AudioClip CommanderMessage13;
	
	public Transform ObjectCreation1;
	public Transform ObjectCreation2;
	public Transform ObjectCreation3;
	public Transform ObjectCreation4;
	public Transform ObjectCreation5;
	public Transform ObjectCreation6;
	public Transform ObjectCreation7;
	public Transform ObjectCreation8;
	public Transform ObjectCreation9;
	
	
	public void Start () {
		GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
		go.SendMessage("FadeOutMusic");
		print("Fading Out Music");
		
		CommanderMessageSend(1);
	}
	
	public void CommanderMessageSend(int messageNo){
		// Throws if no MainCamera-tagged object exists, and SendMessage logs an error if nothing
		// on that object handles FadeOutMusic.
		GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
		go.SendMessage("FadeOutMusic");
		if(messageNo == 1)
			audio.PlayOneShot(CommanderMessage1);
		if(messageNo == 2)
		{
			audio.PlayOneShot(CommanderMessage2);
			// Unassigned or destroyed slots test false here and are skipped.
			if(ObjectCreation1)ObjectCreation1.SendMessage("CreateObject");
			if(ObjectCreation2)ObjectCreation2.SendMessage("CreateObject");
		}
		if(messageNo == 3){
			audio.PlayOneShot(CommanderMessage3);
			if(ObjectCreation3)ObjectCreation3.SendMessage("CreateObject");
			if(ObjectCreation4)ObjectCreation4.SendMessage("CreateObject");
			if(ObjectCreation5)ObjectCreation5.SendMessage("CreateObject");
			if(ObjectCreation6)ObjectCreation6.SendMessage("CreateObject");
		}
		if(messageNo == 4)
			audio.PlayOneShot(CommanderMessage4);
		if(messageNo == 5)
			audio.PlayOneShot(CommanderMessage5);
		if(messageNo == 6)
			audio.PlayOneShot(CommanderMessage6);
		if(messageNo == 7){
			audio.PlayOneShot(CommanderMessage7);
			if(ObjectCreation7)ObjectCreation7.SendMessage("CreateObject");
			if(ObjectCreation8)ObjectCreation8.SendMessage("CreateObject");
			if(ObjectCreation9)ObjectCreation9.SendMessage("CreateObject");
		}
		if(messageNo == 8)
			audio.PlayOneShot(CommanderMessage8);
		if(messageNo == 9)
			audio.PlayOneShot(CommanderMessage9);
		if(messageNo == 10)
			audio.PlayOneShot(CommanderMessage10);
		if(messageNo == 11)
			audio.PlayOneShot(CommanderMessage11);
		if(messageNo == 12)
			audio.PlayOneShot(CommanderMessage12);
		// The number 16 selects CommanderMessage13, while 13 to 15, like any number without a
		// branch, only fade the music.
		if(messageNo == 16)
			audio.PlayOneShot(CommanderMessage13);
	}
}
