/*
 * Drives a shot on Level1 through the shared `Play` harness and checks the balls' physics and
 * contact effects. Each test starts with `ToLevel1`, issues push, hit and wait commands through
 * `Continue`, and then reads back rigidbodies, child transforms, the printed sound lines and
 * `ballScript.railHitCountInThisShot`.
 */
using System;
using UnityEngine;
using Xunit;

public class BallTests : Play
{
	/// <summary>
	/// Finds a ball by its object name, "1" to "4" in these tests, and returns its rigidbody.
	/// </summary>
	static Rigidbody Body(string ball) => GameObject.Find(ball).GetComponent<Rigidbody>();

	[Fact]
	public void ABallSlowsStopsSpinsAndCarriesItsShadowAndHighlight()
	{
		ToLevel1();
		// The ball's root moves while its child mesh "ball1" is what turns, so spin is measured on
		// the mesh.
		Transform ball = GameObject.Find("1").transform, mesh = GameObject.Find("1/ball1").transform;
		Vector3 restingUp = mesh.up;
		Continue("push 1 -9 3", "wait 1");
		Assert.InRange(Body("1").velocity.magnitude, 4, 9);
		// The push is along -x, so after one second the ball has moved left, and its mesh has
		// turned more than a degree.
		Assert.True(ball.position.x < 6 && Vector3.Angle(restingUp, mesh.up) > 1);

		Continue("wait 5");
		// Six seconds after the push the velocity is exactly zero, so friction brings the ball to
		// a full stop.
		Assert.Equal(Vector3.zero, Body("1").velocity);
		Vector3 shadow = GameObject.Find("1/shadow-ball-1").transform.localPosition;
		// The shadow's local offset follows the ball's world position, scaled 1/45 on x and 1/90
		// on z, to three decimals.
		Assert.Equal(ball.position.x / 45, shadow.x, 3);
		Assert.Equal(ball.position.z / 90, shadow.z, 3);
		Vector3 toLight = GameObject.Find("light").transform.position - ball.position;
		// The highlight child is kept turned toward the light, to within a tenth of a degree.
		Assert.True(Vector3.Angle(GameObject.Find("1/spec").transform.up, toLight) < 0.1f);
	}

	[Fact]
	public void FrictionStoppingAndWhatIsLeftAlone()
	{
		ToLevel1();
		Body("4").isKinematic = true;
		Vector3 kinematicAt = GameObject.Find("4").transform.position, kinematicShadow = GameObject.Find("4/shadow-ball-4").transform.localPosition;
		Continue("push 1 10 0", "push 2 2 0", "push 3 0.1 0", "push 4 5 0", "wait 0.1");
		// Over speed 4 a step keeps 0.993 of it, below 0.972; both balls took the same steps.
		double fastSteps = Math.Log(Body("1").velocity.x / 10) / Math.Log(0.993), slowSteps = Math.Log(Body("2").velocity.x / 2) / Math.Log(0.972);
		Assert.Equal(fastSteps, slowSteps, 3);
		// More than four steps ran within 0.1 s.
		Assert.True(fastSteps > 4);
		// A push of 0.1 is already at rest after 0.1 s.
		Assert.Equal(Vector3.zero, Body("3").velocity);
		Assert.Equal(5, Body("4").velocity.x);
		// The kinematic ball keeps its pushed velocity but neither moves nor moves its shadow.
		Assert.Equal((kinematicAt, kinematicShadow), (GameObject.Find("4").transform.position, GameObject.Find("4/shadow-ball-4").transform.localPosition));

		ToLevel1(UkEightBall);
		Transform mesh = GameObject.Find("1/ball1").transform;
		Quaternion resting = mesh.rotation;
		Continue("push 1 10 0", "wait 0.5");
		// In UK eight-ball the rolling ball's mesh keeps its resting rotation.
		Assert.Equal(resting, mesh.rotation);
	}

	[Fact]
	public void ContactsSoundAndCountCushionHits()
	{
		ToLevel1();
		// A ball contact plays one of two clips at volume 0.2.
		Assert.Matches(@"^sound sounds/ballHit[01] 0\.2\s*$", Continue("push 2 7 0", "hit 1 2"));
		Assert.Equal("sound sounds/railHit 0.2", Continue("push 1 -9 0", "hit 1 cushionRight").Trim());
		// The ball-on-ball contact from the first command did not add to the rail count.
		Assert.Equal(1, ballScript.railHitCountInThisShot);
	}

	[Fact]
	public void BallHitSoundsFromTheFasterBallWithin84Degrees()
	{
		ToLevel1();
		// Ball 2's contact normal is 30° off the x axis, away from ball 1.
		Assert.Equal("", Continue("push 2 -5 -10", "hit 1 2"));
		// Moving x from -5 to -4 brings the faster ball's direction inside the 84° limit, so this
		// contact sounds.
		Assert.Matches(@"^sound sounds/ballHit[01] 0\.308\s*$", Continue("push 2 -4 -10", "hit 1 2"));
		Assert.Matches(@"^sound sounds/ballHit[01] 0\.2\s*$", Continue("push 1 -5 0", "push 2 7 0", "hit 1 2"));
	}

	[Fact]
	public void RailHitsCountOnceEachAndSoundOneAtATimeWithin80Degrees()
	{
		ToLevel1();
		// (-1, 10) lies about 84° from the x axis and (-2, 10) about 79°, which puts them on
		// either side of the 80° limit.
		Assert.Equal("", Continue("push 1 -1 10", "hit 1 cushionRight"));
		Assert.Equal("sound sounds/railHit 0.227", Continue("push 1 -2 10", "hit 1 cushionRight").Trim());
		// An immediate second hit on the same cushion is silent.
		Assert.Equal("", Continue("hit 1 cushionRight"));
		Assert.StartsWith("sound sounds/railHit", Continue("wait 0.3", "hit 1 cushionRight"));
		// After 0.3 s the same cushion sounds again, but a cushion is still counted only once per
		// shot.
		Assert.Equal(1, ballScript.railHitCountInThisShot);
		Continue("hit 2 cushionTop");
		// A different cushion raises the count.
		Assert.Equal(2, ballScript.railHitCountInThisShot);
	}

	[Fact]
	public void SoundFxOffSilencesContactsButStillCounts()
	{
		// The preference is set before launch so that the game reads it at startup.
		PlayerPrefs.SetInt("soundEnabled", 0);
		ToLevel1();
		Assert.Equal("", Continue("push 2 7 0", "hit 1 2", "push 1 -9 0", "hit 1 cushionRight"));
		Assert.Equal(1, ballScript.railHitCountInThisShot);
	}
}
