/*
 * Runs coroutines for code that has no MonoBehaviour of its own. The first call creates one hidden
 * host object, and every later call reuses it.
 */
using UnityEngine;
using System.Collections;

namespace I2
{
	public class CoroutineManager : MonoBehaviour
	{
		static CoroutineManager mInstance = null;

		static public Coroutine  Start( IEnumerator coroutine )
		{
			if (mInstance == null) 
			{
				GameObject go = new GameObject ("_Coroutiner");
				go.hideFlags |= HideFlags.HideAndDontSave; 
				mInstance = go.AddComponent<CoroutineManager>();
				
				// The host survives scene loads only in play mode, because DontDestroyOnLoad is
				// not called outside play mode.
				if (Application.isPlaying)
					DontDestroyOnLoad(go);  
			}  
			
			return mInstance.StartCoroutine (coroutine);
		}
	}
}
