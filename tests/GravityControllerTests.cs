/*
 * Checks GravityController's launches on an object built like the player. shootTime, shootAngle
 * and shootHorizontalSpeed toward (4, 2, 6) must each pass within 0.25 m of it, and stop must
 * leave the object where it is.
 */
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene: the tests take turns
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The ballistic launches of GravityController, on an object built as the player is
public class GravityControllerTests
{
	//------------------------------------------------------------
	static GravityController thrown()
	{
		Engine.reset();
		GameObject go = new GameObject("Thrown");
		go.AddComponent<CharacterController>();
		go.AddComponent<MoveManager>();
		GravityController gravity = go.AddComponent<GravityController>();
		// One frame lets the new components run before a launch.
		Engine.runFrame();
		return gravity;
	}

	//------------------------------------------------------------
	static float closestApproach(GravityController gravity, Vector3 target)
	{
		float closest = float.MaxValue;
		// 240 frames, which is 4 s at 1/60 s per frame.
		for(int i = 0; i < 240; i++)
		{
			Engine.runFrame();
			closest = System.Math.Min(closest, (gravity.transform.position - target).magnitude);
		}
		return closest;
	}

	//------------------------------------------------------------
	[Fact]
	public void launchesPassTheTargetAndStopHalts()
	{
		Vector3 target = new Vector3(4, 2, 6);
		GravityController gravity = thrown();
		gravity.shootTime(target, 1.5f);
		Assert.InRange(closestApproach(gravity, target), 0.0f, 0.25f);

		gravity = thrown();
		gravity.shootAngle(target, 60.0f);
		Assert.InRange(closestApproach(gravity, target), 0.0f, 0.25f);

		gravity = thrown();
		gravity.shootHorizontalSpeed(target, 5.0f);
		Assert.InRange(closestApproach(gravity, target), 0.0f, 0.25f);

		// The third object is reused: launched up and stopped a frame later, it must stay put
		// above the ground through 240 more frames.
		gravity.shootWorld(Vector3.up, 5.0f);
		Engine.runFrame();
		gravity.stop();
		Engine.runFrame();
		Vector3 stopped = gravity.transform.position;
		closestApproach(gravity, target);
		Assert.Equal(stopped, gravity.transform.position);
		Assert.True(stopped.y > 0.0f);
	}
}
