/*
 * Drives each ball's per-frame look and sound on top of Unity physics. Start caches the ball's
 * child objects, found by its own name, and gives the inner mesh a random orientation. FixedUpdate
 * damps velocity, spins the inner mesh to suggest rolling, shifts the shadow and aims the
 * highlight. OnCollisionEnter plays ball and rail sounds and records rail contacts. All of this
 * reads and writes static state on ballScript and mainMenu.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class rotateBall : MonoBehaviour
{
	private Transform innerMeshTransform;
	private Transform shadowObjTransform;
	private Transform specObjTransform;
	private Rigidbody thisRigidbody;
	private Transform thisTransform;
	public virtual void Start()
	{
		// Child paths are built from the ball's name, so a ball named "3" looks up "3/ball3". The
		// scene must contain these objects, or .transform fails.
		innerMeshTransform = GameObject.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition(gameObject.name, "/ball"), gameObject.name)).transform;
		shadowObjTransform = GameObject.Find(RuntimeServices.op_Addition(RuntimeServices.op_Addition(gameObject.name, "/shadow-ball-"), gameObject.name)).transform;
		specObjTransform = GameObject.Find(RuntimeServices.op_Addition(gameObject.name, "/spec")).transform;
		thisRigidbody = rigidbody;
		thisTransform = transform;
		// Only the visual inner mesh gets this random orientation; the physics body keeps its own
		// rotation.
		Vector3 euler = new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f));
		Quaternion rotation = innerMeshTransform.rotation;
		rotation.eulerAngles = euler;
		innerMeshTransform.rotation = rotation;
	}
	public virtual void FixedUpdate()
	{
		// Kinematic balls are skipped entirely: they get no damping, rolling, shadow or highlight
		// update.
		if (thisRigidbody.isKinematic)
		{
			return;
		}
		// Fast balls, above 4, lose 0.7% of their speed each physics step. Slower balls lose 2.8%,
		// so speed 2 becomes 1.944.
		if (thisRigidbody.velocity.magnitude > 4)
		{
			thisRigidbody.velocity = thisRigidbody.velocity * 0.993f;
		}
		else if (thisRigidbody.velocity.magnitude > 0)
		{
			thisRigidbody.velocity = thisRigidbody.velocity * 0.972f;
			// Below ballScript.BALL_STANDING_VEL the ball is snapped to rest instead of decaying
			// forever.
			if (thisRigidbody.velocity.magnitude < ballScript.BALL_STANDING_VEL)
			{
				thisRigidbody.velocity = new Vector3(0, 0, 0);
			}
		}
		// The rolling spin is not applied in UK eight-ball mode.
		if (mainMenu.gameMode != GAME_MODE.UK_EIGHT_BALL)
		{
			if (thisRigidbody.velocity.magnitude > ballScript.BALL_STANDING_VEL)
			{
				// Spins about local X by z-velocity and local Z by negative x-velocity, scaled by
				// 1.6 per step.
				innerMeshTransform.Rotate(rigidbody.velocity.z * 1.6f, 0, -rigidbody.velocity.x * 1.6f, Space.Self);
			}
		}
		if (thisRigidbody.velocity.magnitude > 0)
		{
			// The shadow's local x is the table x divided by 45 and its z is the table z divided
			// by 90. A ball at x=9, z=18 gets 0.2 and 0.2. This updates only while the ball moves.
			float shadowOffsetVelFactor = 45;
			Vector3 localPosition = shadowObjTransform.localPosition;
			localPosition.x = thisTransform.position.x / shadowOffsetVelFactor;
			shadowObjTransform.localPosition = localPosition;
			shadowOffsetVelFactor = 90;
			localPosition = shadowObjTransform.localPosition;
			localPosition.z = thisTransform.position.z / shadowOffsetVelFactor;
			shadowObjTransform.localPosition = localPosition;
		}
		specObjTransform.up = ballScript.specLookAtPos - thisTransform.position;
	}
	public virtual void OnCollisionEnter(Collision collision)
	{
		// A click sound needs this ball moving faster than 0.05 and hitting a ballTag collider at
		// under 84 degrees to the contact normal. It also needs this ball to be the faster of the
		// pair, so only one of the pair plays it.
		if (thisRigidbody.velocity.magnitude > 0.05f)
		{
			if (collision.collider.tag == "ballTag")
			{
				if (Vector3.Angle(thisRigidbody.velocity, collision.contacts[0].normal) < 84)
				{
					if (collision.contacts[0].thisCollider.rigidbody.velocity.magnitude > collision.contacts[0].otherCollider.rigidbody.velocity.magnitude)
					{
						// The integer Random.Range(0, 2) picks sound 0 or 1. Volume is speed/35
						// clamped to 0.04..1, so speed 14 gives 0.4.
						ballScript.playSoundFX(ballScript.ballHitSound[UnityEngine.Random.Range(0, 2)], Mathf.Clamp(thisRigidbody.velocity.magnitude / 35, 0.04f, 1));
					}
				}
			}
		}
		if (collision.collider.tag == "colSideTag")
		{
			// The slot is the ball's numeric name minus one, so ball "1" uses index 0. The flag
			// makes each ball add to the rail-hit count only once while it stays set.
			if (ballScript.railHitBallsArray[UnityBuiltins.parseInt(gameObject.name) - 1] != 1)
			{
				ballScript.railHitCountInThisShot++;
				ballScript.railHitBallsArray[UnityBuiltins.parseInt(gameObject.name) - 1] = 1;
			}
			// The sound is skipped when sound is off or a rail sound is already playing, so
			// overlapping hits do not stack.
			if (mainMenu.soundEnabled && !ballScript.railHitAudioComponent.isPlaying)
			{
				if (Vector3.Angle(thisRigidbody.velocity, collision.contacts[0].normal) < 80)
				{
					ballScript.railHitAudioTransform.position = thisTransform.position;
					// The volume is speed/45 clamped to 0.06..1, so speed 9 gives 0.2.
					ballScript.railHitAudioComponent.volume = Mathf.Clamp(thisRigidbody.velocity.magnitude / 45, 0.06f, 1);
					ballScript.railHitAudioComponent.PlayOneShot(ballScript.railHitSound);
				}
			}
		}
	}
	public virtual void Main()
	{
	}
}
