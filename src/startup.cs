/*
 * Boots the game. Awake writes fixed display settings into mainMenu and ballScript statics. Start
 * keeps the shared scene objects alive across scene loads and caches some of them in statics. It
 * also stores the camera's perspective matrix and an orthographic matrix sized to the screen, then
 * loads the mainMenu scene. Meanwhile OnGUI paints the screen black.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class startup : MonoBehaviour
{
	/// <summary>
	/// near, far and orthoSize are the clip planes and half-height used to build ortho.
	/// </summary>
	[NonSerialized]
	public static float near = 5;
	[NonSerialized]
	public static float far = 1000;
	[NonSerialized]
	public static float orthoSize = 21;
	[NonSerialized]
	public static Texture2D blackFill;
	[NonSerialized]
	public static GameObject ukBallLimit;
	[NonSerialized]
	public static GameObject roomObj0;
	[NonSerialized]
	public static GameObject roomObj1;
	[NonSerialized]
	public static GameObject musicObj;
	[NonSerialized]
	public static Matrix4x4 ortho;
	/// <summary>
	/// Both projection matrices are only stored here; nothing in this class assigns them to a
	/// camera.
	/// </summary>
	[NonSerialized]
	public static Matrix4x4 perspective;
	[NonSerialized]
	public static float orthoAspect;
	public virtual void Awake()
	{
		// These values are hard-coded, not read from the device: 1080x640, retina, the "2x/"
		// resource prefix and multiplier 2.
		mainMenu.SCREEN_WIDTH = 1080;
		mainMenu.SCREEN_HEIGHT = 640;
		mainMenu.retinaDisplay = true;
		mainMenu.iPadDevice = false;
		ballScript.iPadDispY = 0;
		mainMenu.resourcePrefix = "2x/";
		mainMenu.mul = 2;
	}
	public virtual void Start()
	{
		Application.targetFrameRate = 60;
		// These objects must be marked before the LoadLevel call at the end, or that scene change
		// would destroy them.
		DontDestroyOnLoad(GameObject.Find("light"));
		DontDestroyOnLoad(GameObject.Find("Camera"));
		DontDestroyOnLoad(GameObject.Find("tableOnly"));
		DontDestroyOnLoad(GameObject.Find("room0"));
		DontDestroyOnLoad(GameObject.Find("room1"));
		DontDestroyOnLoad(GameObject.Find("camParentMainMenu"));
		DontDestroyOnLoad(GameObject.Find("music"));
		ukBallLimit = GameObject.Find("tableOnly/ukBallLimit");
		roomObj0 = GameObject.Find("room0");
		roomObj1 = GameObject.Find("room1");
		// The texture is loaded once, because the static keeps it if Start runs again.
		if (blackFill == null)
		{
			blackFill = ((Texture2D)(Resources.Load("blackFill")));
		}
		perspective = Camera.main.projectionMatrix;
		// The float cast avoids integer division. At 1080x640 the aspect is 1.6875, so with
		// orthoSize 21 the horizontal half-extent is 35.4375.
		orthoAspect = (float)Screen.width / Screen.height;
		ortho = Matrix4x4.Ortho(-orthoSize * orthoAspect, orthoSize * orthoAspect, -orthoSize, orthoSize, near, far);
		// The scene load comes last, so every static above is set before the menu scene starts.
		Application.LoadLevel("mainMenu");
	}
	public virtual void OnGUI()
	{
		// Each GUI pass covers the whole screen with the black texture while this object exists.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackFill);
	}
	public virtual void Main()
	{
	}
}
