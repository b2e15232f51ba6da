/*
 * Calls gunController.TriggerPressed every frame from a call to Pressed until a call to Released.
 */
using UnityEngine;

namespace NorvaVia{
	public class Trigger : MonoBehaviour
	{
		bool pressed;
		[SerializeField] GunController gunController;
		
		public void Pressed()
		{
			pressed = true;
		}
		
		public void Released()
		{
			pressed = false;
		}
		
		void Update()
		{
			if(pressed)
			{
				gunController.TriggerPressed();
			}
		}
	}
}
