// Stand-in for the Unity engine (not Unity's code): the host that runs the scripts. It holds the
// objects of the loaded scene, sends the scripts' messages by name at 60 frames a second (fixed steps
// of 0.02 s), loads levels through the example's scene builder, and gives time, screen, input,
// resource files and saved settings.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the example drives: scenes, frames, clicks, keys and contacts.</summary>
	public static class Host
	{
		/// <summary>Builds the objects of the named scene; the example sets it.</summary>
		public static Action<string> buildScene;
		public static bool quit;
		/// <summary>The keyboard opened last.</summary>
		public static iPhoneKeyboard keyboard;
		/// <summary>The last frame's GUI drawing, a line an item.</summary>
		public static readonly List<string> drawing = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static int frames, levelFrame, fixedSteps;
		internal static string levelToLoad;
		internal static Vector2 pointer;
		internal static bool clicked;
		internal static KeyCode? keyReleased;

		/// <summary>A new run: no objects, time 0, saved settings read again from their file.</summary>
		public static void Reset(Action<string> sceneBuilder)
		{
			objects.ForEach(o => o.destroyed = true);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			drawing.Clear();
			frames = levelFrame = fixedSteps = 0;
			levelToLoad = null;
			clicked = quit = false;
			keyReleased = null;
			keyboard = null;
			PlayerPrefs.saved = null;
			buildScene = sceneBuilder;
		}

		/// <summary>Destroys every root object not kept by DontDestroyOnLoad, then builds the level.</summary>
		public static void Load(string level)
		{
			foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
				Destroy(root);
			coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
			invokes.RemoveAll(i => i.owner.gameObject.destroyed);
			levelFrame = frames;
			buildScene(level);
		}

		static void Destroy(GameObject gone)
		{
			gone.destroyed = true;
			objects.Remove(gone);
			foreach (Transform child in gone.transform.children)
				Destroy(child.gameObject);
		}

		/// <summary>Queues a tap at a GUI point (from the top left) for the next frame.</summary>
		public static void Click(float x, float y)
		{
			pointer = new Vector2(x, y);
			clicked = true;
		}

		/// <summary>Queues a key's release for the next frame.</summary>
		public static void Release(KeyCode key) => keyReleased = key;

		/// <summary>Reports a contact: both objects' scripts get OnCollisionEnter, each with the
		/// normal from the nearest point of the other's box toward its own centre.</summary>
		public static void Contact(GameObject first, GameObject second)
		{
			Collision[] collisions = { Collide(first, second), Collide(second, first) };
			foreach (Collision collision in collisions)
				foreach (MonoBehaviour script in collision.contacts[0].thisCollider.gameObject.components.OfType<MonoBehaviour>())
					Send(script, "OnCollisionEnter", collision);
		}

		static Collision Collide(GameObject self, GameObject other)
		{
			Collider own = self.GetComponent<Collider>(), collider = other.GetComponent<Collider>();
			Vector3 centre = self.transform.position, box = other.transform.position, size = collider.extents;
			Vector3 nearest = new Vector3(Math.Clamp(centre.x, box.x - size.x, box.x + size.x), Math.Clamp(centre.y, box.y - size.y, box.y + size.y), Math.Clamp(centre.z, box.z - size.z, box.z + size.z));
			ContactPoint contact = new ContactPoint { thisCollider = own, otherCollider = collider, normal = (centre - nearest).normalized };
			return new Collision { collider = collider, contacts = new[] { contact } };
		}

		/// <summary>One frame: Start, fixed steps (FixedUpdate, then movement), Update, coroutines,
		/// invokes, OnGUI, then a level load that was asked for.</summary>
		public static void Frame()
		{
			frames++;
			foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
			{
				script.started = true;
				Send(script, "Start");
			}
			while ((fixedSteps + 1) * 6 <= frames * 5)
			{
				fixedSteps++;
				foreach (MonoBehaviour script in Scripts())
					Send(script, "FixedUpdate");
				foreach (Rigidbody body in objects.Where(o => o.active).Select(o => o.GetComponent<Rigidbody>()).Where(b => b && !b.isKinematic))
					body.transform.position += body.velocity * 0.02f;
			}
			foreach (MonoBehaviour script in Scripts())
				Send(script, "Update");
			foreach (var running in coroutines.ToList())
				if (coroutines.Contains(running) && !running.routine.MoveNext())
					coroutines.Remove(running);
			foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(due);
				Send(due.owner, due.method);
			}
			drawing.Clear();
			foreach (MonoBehaviour script in Scripts())
			{
				GUI.Reset();
				Send(script, "OnGUI");
			}
			clicked = false;
			keyReleased = null;
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				Load(level);
			}
		}

		static List<MonoBehaviour> Scripts() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>Calls a script's method by name, public or not, when it has one.</summary>
		internal static void Send(Component script, string message, params object[] arguments) =>
			script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, arguments);

		internal static string Number(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => 1f / 60;
		public static float time => Host.frames / 60f;
		public static float timeSinceLevelLoad => (Host.frames - Host.levelFrame) / 60f;
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 640;
	}

	public static class Input
	{
		/// <summary>The last tap, y from the bottom of the screen.</summary>
		public static Vector3 mousePosition => new Vector3(Host.pointer.x, Screen.height - Host.pointer.y, 0);

		public static bool GetKeyUp(KeyCode key) => Host.keyReleased == key;
	}

	public static class Application
	{
		public static int targetFrameRate;

		/// <summary>Loads the level at the end of this frame.</summary>
		public static void LoadLevel(string name) => Host.levelToLoad = name;

		public static void Quit() => Host.quit = true;

		/// <summary>Prints "open URL".</summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	public static class Resources
	{
		/// <summary>Resources/PATH.png, .wav or .ttf beside the program, or null.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".png"))
			{
				byte[] png = File.ReadAllBytes(file + ".png");
				return new Texture2D { name = path, width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) };
			}
			if (File.Exists(file + ".wav"))
			{
				byte[] wav = File.ReadAllBytes(file + ".wav");
				return new AudioClip { name = path, length = (float)BitConverter.ToInt32(wav, 40) / BitConverter.ToInt32(wav, 28) };
			}
			return File.Exists(file + ".ttf") ? new Font { name = path } : null;
		}
	}

	/// <summary>Settings kept in the file PlayerPrefs.txt in the working folder, a "key TAB value" line each.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		internal static Dictionary<string, string> saved;

		static Dictionary<string, string> Saved => saved ??= File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
			: new Dictionary<string, string>();

		public static bool HasKey(string key) => Saved.ContainsKey(key);
		public static int GetInt(string key, int defaultValue) => Saved.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
		public static string GetString(string key, string defaultValue) => Saved.TryGetValue(key, out string value) ? value : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, value);

		public static void DeleteAll()
		{
			Saved.Clear();
			Save();
		}

		static void Set(string key, string value)
		{
			Saved[key] = value;
			Save();
		}

		static void Save() => File.WriteAllLines(file, Saved.Select(pair => pair.Key + "\t" + pair.Value));
	}
}
