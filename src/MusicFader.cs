using UnityEngine;
[System.Serializable]
public class MusicFader : MonoBehaviour {
	/** Full Voume of music*/
	public float MusicVol=0.8f;
	/** How fast the music fades*/
	public float FadeSpeed=0.2f;
	/** The lowest the music will get*/
	public float LowestVol=0.6f;
	private bool FadeIn;
	/** If the music is fading out*/
	private bool FadeOut;
	/** Fades the music back in to its full volume*/
	public virtual void  FadeInMusic (){
				// Fading in starts from LowestVol, so the volume drops at once before rising.
				audio.volume=LowestVol;
				FadeIn=true;
				FadeOut=false;
			}
	/** Fades the music out to the lowest volume*/
	public virtual void  FadeOutMusic (){
				FadeOut=true;
				FadeIn=false;
	}
	public virtual void  Update (){
		// Each step may pass the target by up to FadeSpeed times one frame's delta; the flag
		// clears on the next frame.
		if (FadeIn)
			if(audio.volume<MusicVol)
				audio.volume+=FadeSpeed*Time.deltaTime;
			else
				FadeIn=false;
		
		if (FadeOut)
			if (audio.volume>LowestVol)
				audio.volume-=FadeSpeed*Time.deltaTime;
			else
				FadeOut=false;
	}
}
