/*
 * Gives callers one hidden MonoBehaviour through pInstance. The property creates it lazily on
 * first access and returns the same instance afterwards.
 */
using UnityEngine;

namespace I2.Loc
{
	public class CoroutineManager : MonoBehaviour
	{
		static CoroutineManager mInstance = null;

		static public CoroutineManager pInstance {
			get {
				if (mInstance == null) {
					GameObject go = new GameObject ("GoogleTranslation");
					go.hideFlags |= HideFlags.HideAndDontSave; 
					mInstance = go.AddComponent<CoroutineManager> ();
				}
				
				return mInstance;
			}
		}
	}
}
