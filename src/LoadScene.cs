/*
 * Shows the banner ad in Awake, starts the intro music in Start, then immediately loads the garage
 * scene synchronously.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {
	private GameObject bgmObj;
	private GameObject plugObj;

	void Awake(){
		plugObj = GameObject.FindGameObjectWithTag("plug");
		if(plugObj){
			MyPluginManager.instance.BannerShow();
		}
	}

	void Start () {
		bgmObj = GameObject.FindGameObjectWithTag("bgm");	
		if(bgmObj){
			BGMManager.instance.PlayGameIntroLoop();
		}
		Application.LoadLevel( GameData.SCENE_GARAGE);		
	}
}
