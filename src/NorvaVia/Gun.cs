using UnityEngine;

namespace NorvaVia {

	/// <summary>
	/// This class takes input to activate different events of guns like firing, reloading and selecting
	/// </summary>
	public class Gun : MonoBehaviour {
		private const float RANGE = 500.0f;

		[SerializeField] private Animator animator;
		[SerializeField] private GunType gunType;
		[SerializeField] private CrossHair crossHair;
		[SerializeField] private GunProperties gunProperties;

		[Header("Bullets")]
		[SerializeField] private Transform muzzlePoint;
		[SerializeField] private Bullet bulletPrefab;
		[SerializeField] private ParticleSystem bulletParticles;

		[Header("Gun Asstes")]
		[SerializeField] private ParticleSystem smoke;
		[SerializeField] private MuzzleFlash muzzleFlash;


		[Header("Audio")]
		[SerializeField] private AudioClip fireClip;
		[SerializeField] private AudioClip reloadClip;
		[SerializeField] private AudioClip ammoOutClip;

		[Header("Animations")]
		[SerializeField] private bool infiniteBullets = false;
		[SerializeField] private string reloadState;
		[SerializeField] private float reloadTime;
		[SerializeField] private string upState;
		[SerializeField] private string downState;
		[SerializeField] private float upTime;
		[SerializeField] private float downTime;

		[Header("Views")]
		[SerializeField] private BulletView bulletView;

		private LayerMask targetLayer;
		private AudioSource audio;
		private float delayTimeElapsed;
		private Ray[] rays;
		private RaycastHit hitInfo;

		[SerializeField] private int maxAmmo;
		private int ammo;
		private int rounds;
		private Bullet bullet;

		private bool gunUp = false;


		/// <summary>
		/// The gun is busy until Time.time reaches delayTimeElapsed; firing, reloading, raising and
		/// lowering all push it forward.
		/// </summary>
		public bool IsAvailable { get { if(Time.time < delayTimeElapsed) return false; return true; } }




		private void Start() {
			audio = GetComponent<AudioSource>();
			crossHair.SetRange(RANGE);
			crossHair.SetTargetLayer(targetLayer);
		}

		private void OnEnable() {
			bulletParticles.Stop();
			smoke.Stop();
		}

		/// <summary>
		/// Loads an upgrade level that holds different properties for the gun
		/// </summary>
		/// <param name="level"></param>
		public void LoadLevel(GunLevel level) {
			int levelIndex = 0;

			// Level_1 to Level_5 map to list indexes 0 to 4; any other value uses index 0.
			switch(level) {
				case GunLevel.Level_1:
					levelIndex = 0;
					break;
				case GunLevel.Level_2:
					levelIndex = 1;
					break;
				case GunLevel.Level_3:
					levelIndex = 2;
					break;
				case GunLevel.Level_4:
					levelIndex = 3;
					break;
				case GunLevel.Level_5:
					levelIndex = 4;
					break;
			}

			gunProperties.LoadLevel(levelIndex);
			crossHair.SetAccuracy(gunProperties.Accuracy);

			// Fills the magazine from spare ammo: ammo 100 with Rounds 30 gives rounds 30 and ammo
			// 70; ammo 10 gives rounds 10 and ammo 0.
			if(ammo < gunProperties.Rounds) {
				rounds = ammo;
				ammo = 0;
			}
			else {
				rounds = gunProperties.Rounds;
				ammo -= rounds;
			}

			bulletView.SetRounds(rounds);
			bulletView.SetAmmo(ammo);
		}

		private void Update() { }

		/// <summary>
		/// Called when the player presses on the fire button, shoots the crosshair rays as bullets
		/// </summary>
		public void Fire() {
			// Firing is ignored while the gun is lowered or still busy.
			if(!gunUp) return;
			if(!IsAvailable) return;

			// An empty magazine plays the out-of-ammo clip and blocks firing for that clip's
			// length.
			if(rounds <= 0) {
				audio.PlayOneShot(ammoOutClip);
				delayTimeElapsed = Time.time + ammoOutClip.length;
				return;
			}

			smoke.Play();
			muzzleFlash.Show();
			animator.Play(Animator.StringToHash(gunProperties.AnimationState));
			delayTimeElapsed = Time.time + gunProperties.RecoilTime;
			audio.PlayOneShot(fireClip);

			// Each shot spends FireRate rounds, or the rounds left when fewer, and casts the same
			// number of rays.
			int fireRate = Mathf.Min(gunProperties.FireRate, rounds);
			rounds -= fireRate;
			bulletView.SetRounds(rounds);

			rays = crossHair.Fire(fireRate);

			for(int i = 0; i < rays.Length; i++) {
				Debug.DrawRay(rays[i].origin, rays[i].direction, Color.green, 1);

				if(Physics.Raycast(rays[i], out hitInfo, RANGE, targetLayer)) {
					Debug.Log("Hit " + hitInfo.collider.gameObject);
					// Every collider on the target layer is expected to carry an IHurt component.
					hitInfo.collider.gameObject.GetComponent<IHurt>().CauseHurt(gunProperties.Damage, hitInfo.point);
					bullet = (Instantiate(bulletPrefab.gameObject, muzzlePoint.position, muzzlePoint.rotation) as GameObject).GetComponent<Bullet>();
					bullet.SetTarget(hitInfo.point);
				}
				else
					bulletParticles.Play();
			}
		}

		/// <summary>
		/// Plays the following animations when the gun is selected on the player
		/// </summary>
		/// <param name="delay">Delay before the gun is raised.</param>
		public float Up(float delay) {
			// The gun stays busy for upTime from this call, while the raise waits for delay, the
			// outgoing gun's lowering time.
			delayTimeElapsed = Time.time + upTime;
			bulletView.SetRounds(rounds);
			bulletView.SetAmmo(ammo);

			// gunUp stays false until GunUp runs, so firing is blocked during the delay.
			Invoke("GunUp", delay);

			return upTime;
		}

		private void GunUp() {
			animator.CrossFade(upState, 0.2f);
			gunUp = true;
		}

		/// <summary>
		/// Plays the following animations when the gun is switching in the player
		/// </summary>
		public float Down() {
			animator.CrossFade(downState, 0.2f);
			delayTimeElapsed = Time.time + downTime;
			gunUp = false;
			// A raise still pending from Up doesn't run on the lowered gun.
			CancelInvoke("GunUp");
			// Deactivation waits until the lowering time has passed.
			Invoke("GunDown", downTime);

			return downTime;
		}

		private void GunDown() {
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Reloads ammo when the player presses on the reload button
		/// </summary>
		public void Reload() {
			// Reloading is ignored while the gun is lowered or still busy, and when the magazine is
			// already full.
			if(!gunUp) return;
			if(!IsAvailable) return;
			if(rounds >= gunProperties.Rounds) return;

			// With no spare ammo, an infinite gun refills spare ammo to maxAmmo without loading
			// it; a further Reload call loads it.
			if(ammo <= 0) {
				if(infiniteBullets) {
					ammo = maxAmmo;
					bulletView.SetAmmo(ammo);
				}
				return;
			}

			int oldRounds = rounds;
			// With rounds 10 of 30 and ammo 50, rounds becomes 30 and ammo 30, moving only the 20
			// that fit.
			rounds = Mathf.Clamp(rounds + ammo, 0, gunProperties.Rounds);
			ammo -= rounds - oldRounds;

			bulletView.SetRounds(rounds);
			bulletView.SetAmmo(ammo);

			animator.Play(Animator.StringToHash(reloadState));
			delayTimeElapsed = Time.time + reloadTime;
			audio.PlayOneShot(reloadClip);
		}

		/// <summary>
		/// Gets the gun type of the current gun.
		/// </summary>
		/// <returns>The gun type.</returns>
		public GunType GetGunType() {
			return gunType;
		}

		/// <summary>
		/// Gets the ammo in this gun
		/// </summary>
		/// <returns><c>Integer</c>ammo</returns>
		public int GetAmmo() {
			return ammo;
		}

		/// <summary>
		/// Sets the ammo in the gun.
		/// </summary>
		/// <param name="ammo">Ammo.</param>
		public void SetAmmo(int ammo) {
			// Adds to the current ammo rather than replacing it; a negative amount removes ammo.
			this.ammo += ammo;
			bulletView.SetAmmo(this.ammo);
		}

		/// <summary>
		/// Sets the target layer.
		/// </summary>
		/// <param name="targetLayer">Target layer.</param>
		public void SetTargetLayer(LayerMask targetLayer) {
			this.targetLayer = targetLayer;
		}
	}
}
