/*
 * Enemy riding a traffic vehicle that throws barrels at the Player-tagged object until it is
 * killed. Start launches ThrowBarrel, which loops while isDead is false; KillThief returns the
 * parent vehicle and the game to normal traffic, counts the kill, plays the death effects and
 * destroys the thief 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class VanThief : MonoBehaviour {
	
	public  GameObject Target;
	public  GameObject ThrowPoint;
	public GameObject prefabBarrel;
	public GameObject prefabBlood;
	bool isAttackTriggered;
	Animation myAnim;
	public bool isDead;
	InfRcaer_TrafficVeh trafficVehScript;
	InfRacer_GameManager gameManager;
	public GameObject explosion;

	void Start () {
		Target = GameObject.FindGameObjectWithTag("Player");
		myAnim = GetComponent<Animation>();
		StartCoroutine(ThrowBarrel());
		myAnim["terr_barrel_throw"].speed = 0.6f;
		trafficVehScript = transform.parent.GetComponent<InfRcaer_TrafficVeh>();
		gameManager = GameObject.FindGameObjectWithTag("GameM").GetComponent<InfRacer_GameManager>();
	}

	public IEnumerator ThrowBarrel(){
		while(!isDead){
			myAnim.CrossFade("terr_barrel_throw");
			GameObject barrel = Instantiate(prefabBarrel,ThrowPoint.transform.position,ThrowPoint.transform.rotation) as GameObject;
			// The barrel gets a single push of 12000 along the unit direction to the target's
			// position at the moment of the throw.
			Vector3 shoot = (Target.transform.position - barrel.transform.position).normalized;
			barrel.GetComponent<Rigidbody>().AddForce(shoot * 12000);
			yield return new WaitForSeconds(2.55f);
		}
	}

	public void KillThief(){
		trafficVehScript.ResetToNormalTrafficVeh();
		// Both colliders are turned off first, so the thief and its vehicle register no further
		// collisions during the death animation.
		transform.GetComponent<BoxCollider>().enabled = false;
		transform.parent.GetComponent<BoxCollider>().enabled = false;
		gameManager.UpdateVanThiefKills();
		gameManager.ResetToNormalTraffic();
		prefabBlood.SetActive(true);
		myAnim.CrossFade("terr_death");
		// Setting isDead ends the throw loop at its next check, after the current 2.55-second
		// wait.
		isDead = true;
		StartCoroutine(AutoDestroy());
	}

	IEnumerator AutoDestroy(){
		explosion.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		Destroy(gameObject);
	}
}
