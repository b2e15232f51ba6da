/*
 * Plays the rider's animation clips and the matching sounds. Each action cross-fades its clip at a
 * fixed speed through PlayAnim, while sounds are gated by isHitSoundPlaying, which
 * WaitTillNextAnim holds true for the clip's length so repeated hits don't restart the sound.
 * Start must run before any Play call, since it fetches the Animation and the AudioSources on the
 * grandparent transform.
 */
using UnityEngine;
using System.Collections;

public class MyBikeRider : MonoBehaviour
{
		string ShootAnim = "bike1_shoot_shortgun";
		string LHandHitAnim = "bike1_attack_left_hand_stick";
		string RHandHitAnim = "bike1_attack_right_hand_stick";
		string LLegHitAnim="bike1_kick_left_leg_normal";
		string RLegHitAnim= "bike1_kick_right_leg_normal";
		string NOSAppliedAnim = "bike1_ride_speed";
		string DefRideAnim = "bike1_ride_normal";
		string DeathAnim = "bike1_ride_death_back";
		Animation myAnim;
		bool isNOSAnimPlaying;
		bool isKicking;
		bool isHitting;
		AudioSource[] playerAudioSrcs;
		bool isHitSoundPlaying;

		void Start(){
			myAnim = GetComponent<Animation>();
			// Index 0 plays for kicks and hand hits and indexes 1 and 2 play together on death, so
			// the grandparent needs at least three sources.
			playerAudioSrcs = transform.parent.parent.GetComponents<AudioSource>();
		}

		public void PlayShootAnim(){
				PlayAnim(ShootAnim,1.5f);
		}

		public void PlayLeftKickAnim(){
			// The animation always plays, but the sound and its lock start only when no earlier
			// lock is still running.
			if(!isHitSoundPlaying){
				StartCoroutine(WaitTillNextAnim(LLegHitAnim));
				playerAudioSrcs[0].Play();
			}
			PlayAnim(LLegHitAnim,2.0f);
		}

		public void PlayRightKickAnim(){
			if(!isHitSoundPlaying){
				StartCoroutine(WaitTillNextAnim(RLegHitAnim));
				playerAudioSrcs[0].Play();
			}
			PlayAnim(RLegHitAnim,2.0f);
		}

		public void PlayLeftHitAnim(){
			if(!isHitSoundPlaying){
				StartCoroutine(WaitTillNextAnim(LHandHitAnim));
				playerAudioSrcs[0].Play();
			}
			PlayAnim(LHandHitAnim,2.0f);
		}

		public void PlayRightHitAnim(){
			if(!isHitSoundPlaying){
				StartCoroutine(WaitTillNextAnim(RHandHitAnim));
				playerAudioSrcs[0].Play();
			}
			PlayAnim(RHandHitAnim,2.0f);
		}

		public void PlayNOSAnim(){
			PlayAnim(NOSAppliedAnim,1.0f);
		}

		public void PlayDefRideAnim(){
			PlayAnim(DefRideAnim,1.0f);
		}

		public void PlayDeatheAnim(){
			if(!isHitSoundPlaying){
				StartCoroutine(WaitTillNextAnim(DeathAnim));
				playerAudioSrcs[2].Play();
				playerAudioSrcs[1].Play();	
			}
			PlayAnim(DeathAnim,0.75f);
		}

		public void PlayAnim(string animName, float speed){
			// The speed is set on the state before the cross-fade, so kicks and hand hits run at
			// twice the clip's normal rate.
			myAnim[animName].speed = speed;
			myAnim.CrossFade(animName);
		}

		IEnumerator WaitTillNextAnim(string animName){
			isHitSoundPlaying = true;
			yield return new WaitForSeconds(myAnim[animName].length);
			isHitSoundPlaying = false;
		}
		
}
