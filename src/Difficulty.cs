using UnityEngine;
[System.Serializable]
public class Difficulty : MonoBehaviour{
	/** Integer to store the selected difficulty*/
	public  int dv;
	public virtual  void  Awake (){
		//Stay through Upgrade Menu
		DontDestroyOnLoad(this);
	}
	public virtual void  SetDifficulty ( int  temp  ){
		dv=temp;
		//Will unparent itself if not parented originally
		transform.parent = null;
	}
}
