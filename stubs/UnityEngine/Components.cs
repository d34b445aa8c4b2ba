// Stand-in for the Unity engine (UnityEngine), not Unity's code: the built-in components and
// assets the game's scripts use (camera, colliders, rigidbodies, renderers, audio, animation, GUI
// texts and textures), each as plain as its callers allow. Every sound that starts is printed.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }
	public enum Space { World, Self }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// The first enabled camera whose active object is tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		float focal { get { return Screen.height * 0.5f / MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width * 0.5f + p.x / p.z * focal, Screen.height * 0.5f + p.y / p.z * focal, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3((position.x - Screen.width * 0.5f) / focal, (position.y - Screen.height * 0.5f) / focal, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;

		public Collision(GameObject other, Vector3 point)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint { point = point } };
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	// An axis-aligned box of its size around its object.
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		/// <summary>
		/// Size is used as is, around the world position, ignoring the object's rotation and scale
		/// and any centre offset. Unity's BoxCollider follows all of these.
		/// </summary>
		Vector3 min { get { return transform.position - size * 0.5f; } }
		Vector3 max { get { return transform.position + size * 0.5f; } }

		internal bool Overlaps(BoxCollider other, out Vector3 point)
		{
			Vector3 lo = new Vector3(MathF.Max(min.x, other.min.x), MathF.Max(min.y, other.min.y), MathF.Max(min.z, other.min.z));
			Vector3 hi = new Vector3(MathF.Min(max.x, other.max.x), MathF.Min(max.y, other.max.y), MathF.Min(max.z, other.max.z));
			point = (lo + hi) * 0.5f;
			return lo.x < hi.x && lo.y < hi.y && lo.z < hi.z;
		}

		// Distance along the ray to the box, or -1.
		internal float Hit(Ray ray)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (MathF.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = MathF.Max(near, MathF.Min(t1, t2));
				far = MathF.Min(far, MathF.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// Hits the nearest enabled box collider of an active object.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy && go.GetComponent<BoxCollider>() is BoxCollider box && box.enabled)
				{
					float t = box.Hit(ray);
					if (t >= 0 && t < hitInfo.distance)
						hitInfo = new RaycastHit { collider = box, distance = t, point = ray.origin + ray.direction * t };
				}
			return hitInfo.collider != null;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		/// <summary>
		/// Force mode adds force times the frame time straight to velocity, as for a mass of one.
		/// Unity's Rigidbody divides by its mass.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime; }
		/// <summary>
		/// The position is ignored, so no spin results. Unity's AddForceAtPosition also adds
		/// torque.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }
	}

	public class ConstantForce : Behaviour { }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly System.Collections.Generic.Dictionary<string, Texture> textures = new System.Collections.Generic.Dictionary<string, Texture>();

		public Material() { }
		public Material(Material source) { foreach (var t in source.textures) textures[t.Key] = t.Value; }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
		public string[] GetTexturePropertyNames() { return new System.Collections.Generic.List<string>(textures.Keys).ToArray(); }
	}

	// Each renderer has its own material, copied with it.
	public class Renderer : Component
	{
		Material own;

		public bool enabled = true;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }

		internal override void ResetCopy() { own = own == null ? null : new Material(own); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		float startTime;
		bool playing;

		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1;

		// True until Stop or until the clip's length has passed, unless looping.
		public bool isPlaying { get { return playing && (loop || clip != null && Time.time < startTime + clip.length); } }

		public void Play()
		{
			playing = true;
			startTime = Time.time;
			Sound(clip);
		}

		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { Sound(clip); }
		/// <summary>
		/// volumeScale is ignored here; in Unity it scales the one-shot's loudness.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { Sound(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Sound(clip); }

		static void Sound(AudioClip clip)
		{
			if (clip != null)
				Engine.Print("sound: " + clip.name);
		}
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// This stub always returns true and only prints. Unity's Animation.Play returns false when
		/// no clip of that name exists.
		/// </summary>
		public bool Play(string animation)
		{
			Engine.Print("animation: " + animation + " on " + name);
			return true;
		}
	}

	// A screen-space texture: its object's position is a viewport point, its inset a pixel rect
	// from there.
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		public Rect screenRect
		{
			get { return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height); }
		}

		public bool HitTest(Vector3 screenPosition) { return screenRect.Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class TextMesh : Component
	{
		public string text;
	}
}
