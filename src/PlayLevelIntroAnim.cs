/*
 * Cross-fades into the clip named in animName over one second as soon as the object wakes.
 */
using UnityEngine;

public class PlayLevelIntroAnim : MonoBehaviour
{
		public string animName;

		void Awake(){
			GetComponent<Animation>().CrossFade(animName,1.0f);
		}
}
