using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

/// <summary>
/// Script of the game scene "Level1": what all balls share (speeds, sounds, the cushion hits of the
/// current shot), the racks played, and the camera's projection blend.
/// </summary>
[Serializable]
public class ballScript : MonoBehaviour
{
	[NonSerialized]
	public static float iPadDispY;
	/// <summary>
	/// Below this speed a ball counts as standing still.
	/// </summary>
	[NonSerialized]
	public static float BALL_STANDING_VEL = 0.1f;
	/// <summary>
	/// The point the balls' highlights face: the light.
	/// </summary>
	[NonSerialized]
	public static Vector3 specLookAtPos;
	[NonSerialized]
	public static AudioClip[] ballHitSound;
	[NonSerialized]
	public static AudioClip railHitSound;
	[NonSerialized]
	public static AudioSource railHitAudioComponent;
	[NonSerialized]
	public static Transform railHitAudioTransform;
	/// <summary>
	/// A slot per ball 1 to 15, set to 1 once that ball has hit a cushion in this shot.
	/// </summary>
	[NonSerialized]
	public static int[] railHitBallsArray;
	[NonSerialized]
	public static int railHitCountInThisShot;
	[NonSerialized]
	public static int racksPlayed;
	[NonSerialized]
	public static int[] playersRackWonArray;
	private static AudioSource thisAudioComponent;
	public virtual void Start()
	{
		ballHitSound = new AudioClip[] { ((AudioClip)(Resources.Load("sounds/ballHit0"))), ((AudioClip)(Resources.Load("sounds/ballHit1"))) };
		railHitSound = ((AudioClip)(Resources.Load("sounds/railHit")));
		GameObject railHitAudio = GameObject.Find("railHitAudio");
		railHitAudioComponent = railHitAudio.GetComponent<AudioSource>();
		railHitAudioTransform = railHitAudio.transform;
		railHitBallsArray = new int[15];
		railHitCountInThisShot = 0;
		specLookAtPos = GameObject.Find("light").transform.position;
		thisAudioComponent = GetComponent<AudioSource>();
	}
	/// <summary>
	/// Plays the clip once at that volume while Sound FX is on.
	/// </summary>
	public static void playSoundFX(AudioClip clip, float volume)
	{
		if (mainMenu.soundEnabled)
		{
			thisAudioComponent.PlayOneShot(clip, volume);
		}
	}
	/// <summary>
	/// Blends the main camera's projection from one matrix to another, element by element, a step
	/// each frame, and ends on the second.
	/// </summary>
	public static IEnumerator LerpFromTo(Matrix4x4 src, Matrix4x4 dest, float duration)
	{
		float startTime = Time.time;
		while (Time.time - startTime < duration)
		{
			Matrix4x4 blend = new Matrix4x4();
			for (int i = 0; i < 16; i++)
			{
				blend[i] = Mathf.Lerp(src[i], dest[i], (Time.time - startTime) / duration);
			}
			Camera.main.projectionMatrix = blend;
			yield return null;
		}
		Camera.main.projectionMatrix = dest;
	}
	public virtual void Main()
	{
	}
}
