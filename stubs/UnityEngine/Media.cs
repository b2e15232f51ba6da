// Stand-in for Unity's audio, animation, camera, lighting, material, text-mesh, particle and canvas
// components: plain holders of what the scripts set and read; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1;
		/// <summary>Host: a blank placeholder clip.</summary>
		public static AudioClip Blank(string name, float length) { AudioClip c = new AudioClip { length = length }; c.name = name; return c; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake;
		public float volume = 1, pitch = 1, dopplerLevel = 1;
		/// <summary>The last clip PlayOneShot was given, and those given since the host last cleared them (nothing is heard).</summary>
		public AudioClip lastOneShot;
		public List<AudioClip> oneShots = new List<AudioClip>();
		bool playing;
		float startedAt;
		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); } }
		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { lastOneShot = c; oneShots.Add(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
		void OnEnable() { if (playOnAwake) Play(); }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time, length;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		/// <summary>
		/// Returns true without starting any state, so playing keeps its old value; Unity plays the
		/// default clip.
		/// </summary>
		public bool Play() { return true; }
		public bool Play(string name) { playing = name; this[name].time = 0; return true; }
		public void CrossFade(string name) { playing = name; }
		public void CrossFade(string name, float fadeLength) { playing = name; }
		public void Stop() { playing = null; }
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class Animator : Behaviour
	{
		public string state;
		public float speed = 1;
		/// <summary>
		/// Gives a multiply-by-31 string hash whose values differ from Unity's, so a number taken
		/// from Unity does not match the same name hashed here.
		/// </summary>
		public static int StringToHash(string name) { int h = 0; foreach (char c in name) h = h * 31 + c; return h; }
		public void Play(string name) { state = name; }
		public void Play(string name, int layer) { state = name; }
		public void Play(int hash) { state = hash.ToString(); }
		public void Play(int hash, int layer) { state = hash.ToString(); }
		public void CrossFade(string name, float duration) { state = name; }
		public void CrossFade(int hash, float duration) { state = hash.ToString(); }
		/// <summary>
		/// Empty body: the value is dropped and nothing can read it back, whereas Unity stores the
		/// parameter for the state machine.
		/// </summary>
		public void SetBool(string name, bool value) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }
		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = (p.x / Screen.width - 0.5f) * 2, ny = (p.y / Screen.height - 0.5f) * 2;
			Vector3 local = new Vector3(nx * Tan * Aspect, ny * Tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (Math.Abs(l.z) < 1e-6f) return new Vector3(0.5f, 0.5f, 0);
			return new Vector3(0.5f + l.x / (l.z * Tan * Aspect) / 2, 0.5f + l.y / (l.z * Tan) / 2, l.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight;
	}

	public class Texture : Object { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class Canvas : Behaviour
	{
		public float scaleFactor = 1;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}
}

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
