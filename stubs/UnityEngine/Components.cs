// Stand-in for Unity 4's UnityEngine (an engine, not rebuilt): the built-in components and assets the
// game's scripts touch. Nothing is rendered, simulated or heard: each keeps the state the scripts read.
using System;

namespace UnityEngine
{
	public class Material : Object { }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class GUIStyle { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Bounds bounds;
	}

	public class MeshRenderer : Renderer { }

	public class Projector : Behaviour { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider { }

	public class Collision { }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>No simulation: forces only change the velocity.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		public void AddRelativeForce(float x, float y, float z, ForceMode mode)
		{
			AddForce(transform.rotation * new Vector3(x, y, z), mode);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>There is no physics scene here, so nothing is ever hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, -1); }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.tag == "MainCamera") return c;
				return null;
			}
		}

		/// <summary>Without a projection, the ray leaves the camera along its forward axis.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	/// <summary>No sound is made: each Play is printed. isPlaying lasts the clip's length unless looping.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, spread, minDistance = 1, maxDistance = 500, panLevel = 1;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		bool playing;
		float startTime;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startTime < clip.length); } }

		public void Play()
		{
			playing = true;
			startTime = Time.time;
			Console.WriteLine("Play " + (clip != null ? clip.name : "(no clip)") + " volume " + volume + (loop ? " loop" : string.Empty));
		}

		public void Stop() { playing = false; }
	}
}
