// The start: does the host's part for the game's scripts. It builds each scene's objects when the
// engine stand-in asks, launches the "startup" scene, then reads commands from standard input, one a
// line (see README.md), until its end or Application.Quit.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Launch();
		Commands(Console.In);
	}

	public static void Launch()
	{
		Host.Reset(Build);
		Host.Load("startup");
	}

	/// <summary>
	/// Reads until the input ends or a command makes Host.quit true; each line is split on single
	/// spaces, so the first word picks the command and extra spaces give empty words.
	/// </summary>
	public static void Commands(TextReader input)
	{
		string line;
		while (!Host.quit && (line = input.ReadLine()) != null)
		{
			string[] words = line.Split(' ');
			// The rest of the line after the first word and its space, inner spaces kept: "type
			// hello world" gives "hello world", and a one-word line gives no text.
			string text = line.Length > words[0].Length ? line.Substring(words[0].Length + 1) : "";
			switch (words[0])
			{
				case "wait":
					// Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames and
					// "wait 0.01" runs one. Zero or a negative time runs none, and Quit during the
					// wait stops it early.
					for (int frame = (int)Math.Round(Number(words[1]) * 60); frame > 0 && !Host.quit; frame--)
						Host.Frame();
					break;
				case "click":
					Host.Click(Number(words[1]), Number(words[2]));
					// The tap is only queued, so one frame runs for OnGUI buttons to see it;
					// Host.Frame clears it at the end of that frame, so an unused tap does not
					// linger.
					Host.Frame();
					break;
				case "key":
					// Takes a KeyCode name such as "Escape". No frame runs here, so the release is
					// seen by the first frame of the next wait or click.
					Host.Release(Enum.Parse<KeyCode>(words[1]));
					break;
				case "type":
					Host.keyboard.text = text;
					break;
				case "done":
					Host.keyboard.active = false;
					break;
				case "screen":
					Host.drawing.ForEach(Console.WriteLine);
					break;
				case "push":
					// Only x and z are set, with y zero; the object moves later, during the fixed
					// steps of frames that a wait or click runs.
					GameObject.Find(words[1]).GetComponent<Rigidbody>().velocity = new Vector3(Number(words[2]), 0, Number(words[3]));
					break;
				case "hit":
					Host.Contact(GameObject.Find(words[1]), GameObject.Find(words[2]));
					break;
				case "show":
					GameObject shown = GameObject.Find(words[1]);
					Rigidbody body = shown.GetComponent<Rigidbody>();
					// The body test uses Object's bool conversion, which is false when the object
					// has no Rigidbody.
					Console.WriteLine(words[1] + " position " + shown.transform.position + " rotation " + shown.transform.eulerAngles + (body ? " velocity " + body.velocity : ""));
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		}
	}

	/// <summary>
	/// Invariant culture, so "0.5" reads as a half whatever the machine's locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	/// <summary>The objects that the scripts of each scene look up.</summary>
	static void Build(string scene)
	{
		// Host.Load calls this with the scene's name after clearing the old scene; a name matched
		// by none of these branches builds nothing.
		if (scene == "startup")
		{
			Make("light").transform.position = new Vector3(0, 60, 0);
			GameObject camera = Make("Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.transform.position = new Vector3(0, 70, -70);
			GameObject table = Make("tableOnly");
			Make("topBoard", table).AddComponent<Renderer>();
			Make("ukBallLimit", table);
			Make("room0");
			Make("room1");
			Make("camParentMainMenu");
			Make("music").AddComponent<AudioSource>();
			// AddComponent sends Awake and Main at once, so the startup script comes last, when
			// every object it may look up already exists.
			Make("startup").AddComponent<startup>();
		}
		else if (scene == "mainMenu")
		{
			GameObject menu = Make("mainMenu");
			// The AudioSource goes in first so that it is already on the object when mainMenu's
			// Awake and Main run inside AddComponent.
			menu.AddComponent<AudioSource>();
			menu.AddComponent<mainMenu>();
		}
		else if (scene == "Level1")
		{
			GameObject game = Make("ballScript");
			game.AddComponent<AudioSource>();
			game.AddComponent<ballScript>();
			// ballScript only looks up railHitAudio in Start, which the host sends on the next
			// frame, so making it after the script still works.
			Make("railHitAudio").AddComponent<AudioSource>();
			// The rack: a triangle of five rows, its tip at x = 12.
			for (int n = 1, row = 0; row < 5; row++)
			{
				for (int place = 0; place <= row; place++, n++)
				{
					GameObject ball = Make(n.ToString());
					ball.tag = "ballTag";
					ball.AddComponent<Rigidbody>();
					ball.AddComponent<Collider>();
					Make("ball" + n, ball);
					Make("shadow-ball-" + n, ball);
					Make("spec", ball);
					// A row's balls share x = 12 + 1.8 × row and are centred on z = 0, 2.1 apart:
					// ball 5 (row 2, place 1) sits at (15.6, 0, 0), and ball 15 (row 4, place 4)
					// at (19.2, 0, 4.2).
					ball.transform.position = new Vector3(12 + row * 1.8f, 0, (place - row / 2f) * 2.1f);
					// Added last, after the children and the position are set, since its Awake and
					// Main run at once.
					ball.AddComponent<rotateBall>();
				}
			}
			string[] cushions = { "cushionRight", "cushionLeft", "cushionTop", "cushionBottom" };
			Vector3[] places = { new Vector3(33, 0, 0), new Vector3(-33, 0, 0), new Vector3(0, 0, 17), new Vector3(0, 0, -17) };
			for (int side = 0; side < 4; side++)
			{
				GameObject cushion = Make(cushions[side]);
				cushion.tag = "colSideTag";
				cushion.transform.position = places[side];
				// Extents are half-sizes: the first two cushions are thin in x and long in z, the
				// others the reverse. Host.Contact clamps a ball's centre to this box for the
				// normal: a ball at x = 30 meets cushionRight at 32.5, giving (-1, 0, 0).
				cushion.AddComponent<Collider>().extents = side < 2 ? new Vector3(0.5f, 1, 17) : new Vector3(33, 1, 0.5f);
			}
		}
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject made = new GameObject(name);
		// The bool conversion is false for null, so a call without a parent leaves the object at
		// the root.
		if (parent)
			made.transform.parent = parent.transform;
		return made;
	}
}
