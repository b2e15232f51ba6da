/*
 * Inspector references to a vehicle's goods container and arrow objects, with an arrow offset that
 * defaults to 15.
 */
using UnityEngine;

public class MyVehicleElements : MonoBehaviour
{
		public GameObject ContainerGoods;
		public GameObject ArrowPointer;
		public GameObject ArrowHolder;
		public float arrowFrontPos = 15;
		
}
