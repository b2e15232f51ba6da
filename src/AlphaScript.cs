/*
 * Fades the attached CanvasGroup in from zero after half a second, holds for Delay seconds, then
 * loads LevelName when isLoadScene is set.
 */
using UnityEngine;
using System.Collections;

public class AlphaScript : MonoBehaviour 
{
	public string LevelName;
	public bool isLoadScene;
	public float Delay = 1.5f;


	void Awake()
	{
		GetComponent<CanvasGroup>().alpha = 0;
	}
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(SplashAndLoadGame());
	}

	IEnumerator SplashAndLoadGame()
	{
		yield return new WaitForSeconds(0.5f);
		// i rises by 2 per second, so with Delay 1.5 the fade lasts about 0.75 seconds.
		for(float i = 0; i < Delay; i += Time.deltaTime*2)
		{
			GetComponent<CanvasGroup>().alpha = i;
			yield return 0;
		}
		yield return new WaitForSeconds(Delay);
		if(isLoadScene == true)
			Application.LoadLevel(LevelName); 
	}
}
