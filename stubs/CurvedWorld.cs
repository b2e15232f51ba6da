// Stand-in for the Curved World shader package (VacuumShaders.CurvedWorld.CurvedWorld_Controller):
// keeps the bend it is given; nothing is drawn.
using System;
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
	public class CurvedWorld_Controller : MonoBehaviour
	{
		Vector3 bend;

		public void SetBend (Vector3 newBend)
		{
			bend = newBend;
		}

		public Vector3 GetBend ()
		{
			return bend;
		}
	}
}
