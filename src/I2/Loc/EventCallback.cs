/*
 * Pairs a target and a method name, set in the Inspector. In play mode it sends that message, with
 * an optional sender, to the target's GameObject.
 */
using UnityEngine;

namespace I2.Loc
{
	[System.Serializable]
	public class EventCallback{
		public MonoBehaviour Target; 
		public string MethodName = string.Empty;

		public void Execute( Object Sender=null ){
			// The Unity bool test also skips destroyed targets. A missing receiver is ignored, not
			// reported.
			if (Target && Application.isPlaying)
				Target.gameObject.SendMessage (MethodName, Sender , SendMessageOptions.DontRequireReceiver);
		}

		public bool HasCallback(){return Target!=null && !string.IsNullOrEmpty(MethodName);}
	}
}
