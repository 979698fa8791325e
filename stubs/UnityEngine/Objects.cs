// Stand-in for the Unity engine (not Unity's code): scene objects, their components and assets.
// Not a renderer and not a physics engine: a rigidbody only moves by its velocity, and contacts are
// reported by the host (Host.Contact).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>False for null and for a destroyed object.</summary>
		public static implicit operator bool(Object exists) => exists is not null && !exists.destroyed;

		/// <summary>Keeps a root object when the next level loads.</summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		/// <summary>Active when it and all its parents are.</summary>
		internal bool active => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.active);

		public void SetActive(bool value) => activeSelf = value;

		/// <summary>Adds the component; a script then gets Awake, then Main (its top-level code).</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour)
			{
				Host.Send(component, "Awake");
				Host.Send(component, "Main");
			}
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>An active object by name, or by a path of names such as "parent/child".</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject found in Host.objects.Where(o => o.active && o.name == path[0]))
			{
				Transform step = found.transform;
				foreach (string child in path.Skip(1))
					step = step?.children.FirstOrDefault(c => c.gameObject.active && c.gameObject.name == child);
				if (step != null)
					return step.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		/// <summary>The object's y axis in the world; setting it turns the object the shortest way.</summary>
		public Vector3 up
		{
			get => rotation * Vector3.up;
			set => rotation = Quaternion.FromToRotation(Vector3.up, value);
		}

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Runs the routine to its first yield; each "yield return null" then waits a frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Host.coroutines.Add((this, routine));
			return new Coroutine();
		}

		public void StopAllCoroutines() => Host.coroutines.RemoveAll(c => c.owner == this);

		/// <summary>Calls the method of that name after time seconds.</summary>
		public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
	}

	public class Coroutine
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		/// <summary>Stand-in only: half the size of the collider's box, zero for a ball's centre.</summary>
		public Vector3 extents;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
		public Collider otherCollider;
		/// <summary>Points from the other collider toward this one.</summary>
		public Vector3 normal;
	}

	public class Camera : Component
	{
		public Matrix4x4 projectionMatrix = Matrix4x4.Perspective(60, (float)Screen.width / Screen.height, 0.3f, 1000);

		/// <summary>The camera of the active object tagged "MainCamera".</summary>
		public static Camera main => Host.objects.FirstOrDefault(o => o.active && o.tag == "MainCamera")?.GetComponent<Camera>();
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material
	{
		public Texture mainTexture;
	}

	/// <summary>The stand-in speaker: each sound started prints "sound CLIP VOLUME".</summary>
	public class AudioSource : Component
	{
		public float volume = 1;
		public AudioClip clip;
		bool playing;
		float oneShotEnd = -1;

		public bool isPlaying => playing || Time.time < oneShotEnd;

		public void Play()
		{
			playing = true;
			Sound(clip ? clip.name : gameObject.name, volume);
		}

		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			oneShotEnd = Math.Max(oneShotEnd, Time.time + clip.length);
			Sound(clip.name, volume * volumeScale);
		}

		static void Sound(string name, float volume) => Console.WriteLine("sound " + name + " " + Host.Number(volume));
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
	}

	public class Font : Object
	{
	}
}
