// Tests of the target scripts, each run through the stand-in's frame loop. The engine's and
// classGun's state is static, so all tests stay in this one class, which xunit runs one test at a time.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TargetTests {
	/// <summary>
	/// xunit builds a new instance for each test, so this clears the static engine, the gun flags
	/// and the draws before each one.
	/// </summary>
	public TargetTests ()
	{
		Engine.Reset ();
		classGun.isPaused = false;
		classGun.isStoped = false;
		UnityEngine.Random.InitState (1);
	}

	private static classTarget fncTarget (bool isDouble) //the example's classTarget, up for 2 s after exactly 1 s
	{
		classTarget target = Program.fncTarget ("target", 0, isDouble);
		// An upper bound equal to the lower one makes every wait exactly timeWaitLower, 1 s.
		target.timeWaitUpper = target.timeWaitLower;
		return target;
	}

	private static float[] fncTrace (Func<float> read, float seconds) //the value after each frame
	{
		// One slot per frame: 6 s gives 360.
		float[] trace = new float[(int)Math.Round (seconds / Engine.step)];
		for (int i = 0; i < trace.Length; i++)
		{
			Engine.Run ((float)Engine.step);
			trace[i] = read ();
		}
		return trace;
	}

	private static void fncAssertSteps (float[] trace, double most) //no frame moves by more than one step of one coroutine
	{
		for (int i = 1; i < trace.Length; i++)
		{
			// The 0.0001 allows for float rounding in the sums.
			Assert.InRange (Math.Abs (trace[i] - trace[i - 1]), 0, most + 0.0001);
		}
	}

	private static string fncTag (MonoBehaviour target, string plate)
	{
		return target.transform.FindChild (plate).tag;
	}

	// For 6 s: out by pathHeight 1 at 0.15 a frame after the 1 s wait, out for timeOn (2 s) and the 0.3 s
	// hold, back home, and out again 1 s and the wait later.
	private static void fncAssertCycle (Func<float> read, int side)
	{
		float[] trace = fncTrace (read, 6);
		int leave = Array.FindIndex (trace, v => v != 0);
		// Multiplying by side lets the same checks serve moves toward negative x.
		int reach = Array.FindIndex (trace, v => side * v >= 1);
		int home = Array.FindIndex (trace, reach, v => side * v <= 0);
		int again = Array.FindIndex (trace, home, v => v != 0);
		Assert.InRange (leave * Engine.step, 1, 1.05);
		// Seven steps of 0.15 first pass 1 at 1.05, and the first step lands on leave, so reach is
		// 6 frames later.
		Assert.Equal (6, reach - leave);
		Assert.Equal (1.05f * side, trace[reach], 4);
		// This covers timeOn of 2 s, the 0.3 s hold and the way down.
		Assert.InRange ((home - reach) * Engine.step, 2.3, 2.8);
		Assert.InRange ((again - home) * Engine.step, 2, 2.1);
	}

	[Fact]
	public void PopUpTargetRisesStaysDropsHealsAndComesAgain ()
	{
		classTarget target = fncTarget (false);
		fncAssertCycle (() => target.transform.position.y, 1);
		Assert.Equal (0, target.transform.position.x);
		Assert.Equal ("Target1", fncTag (target, "Target_Metal_White"));
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void TwoWayTargetSlidesToItsSideAndBack (bool isRight)
	{
		classTarget target = fncTarget (false);
		target.isHorizontal2 = true;
		target.isRight = isRight;
		fncAssertCycle (() => target.transform.position.x, (isRight == true) ? 1 : -1);
		Assert.Equal (0, target.transform.position.y);
		Assert.Equal ("Target1", fncTag (target, "Target_Metal_White"));
	}

	[Fact]
	public void SlidingTargetMovesOutHoldsAndReturnsHealingAtBothEnds ()
	{
		classTarget target = fncTarget (false);
		target.isHorizontal = true;
		target.pathLength = 1;
		target.speed = 0.25f;
		int frame = 0;
		while ((target.transform.position.x < 1) && (frame < 1200)) //until a draw sends it out, 4 frames at 0.25
		{
			Engine.Run ((float)Engine.step);
			frame++;
		}
		Assert.True (frame < 1200, "no draw started a move in 20 s");
		Assert.InRange (((frame - 4) * Engine.step) % 2, 0, 0.05); //it left on a draw, one every 2 s
		Engine.Run ((float)Engine.step);
		Assert.Equal ("Target1", fncTag (target, "Target_Metal_White")); //healed at the far end
		target.transform.FindChild ("Target_Metal_White").tag = "Hit";
		float[] trace = fncTrace (() => target.transform.position.x, 3.2f);
		// Index 177 is 178 frames after the hit, about 2.97 s.
		Assert.Equal (1, trace[177]); //held 3 s
		Assert.Equal (0, trace[trace.Length - 1]);
		Assert.Equal ("Target1", fncTag (target, "Target_Metal_White")); //healed back at its start
	}

	// Out by 2 at 0.01 a frame takes 3.3 s, past at least one 2 s draw, which must start no second move.
	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void LongSlideMovesOnlyAtItsOwnSpeed (bool isSoldier)
	{
		// dynamic lets one body set the same-named fields on either class.
		dynamic target = (isSoldier == true) ? Program.fncTarget<classTargetSoldier> ("soldier", 0, false) : fncTarget (false);
		target.isHorizontal = true;
		target.pathLength = 2;
		target.speed = 0.01f;
		float[] trace = fncTrace (() => target.transform.position.x, 30);
		fncAssertSteps (trace, 0.01);
		// The values are rounded, as 200 additions of 0.01f need not land exactly on 2.
		Assert.Contains (2, trace.Select (x => (float)Math.Round (x, 2))); //out to the far end
	}

	[Fact]
	public void StaticTargetNeverMoves ()
	{
		classTarget target = fncTarget (false);
		target.isStatic = true;
		Engine.Run (10);
		Assert.Equal (new Vector3 (0, 0, 10), target.transform.position);
	}

	[Fact]
	public void ShotTargetDropsBeforeTimeOnAndTheCycleGoesOn ()
	{
		classTarget target = fncTarget (false);
		target.timeOn = 5;
		Engine.Run (1.5f);
		target.targetShot ();
		Engine.Run (0.75f); //seen on the next 0.3 s tick, held 0.3 s, down in 7 frames
		Assert.Equal (0, target.transform.position.y, 4);
		Engine.Run (2.2f); //1 s, the 1 s wait and the rise
		Assert.Equal (1.05f, target.transform.position.y, 4);
	}

	// Down from 6 takes 40 frames, past the next 0.3 s tick, which must start no second retreat.
	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void ShotTargetWithALongWayDownRetreatsOnce (bool isSoldier)
	{
		dynamic target = (isSoldier == true) ? Program.fncTarget<classTargetSoldier> ("soldier", 0, false) : fncTarget (false);
		target.timeWaitLower = 1;
		target.timeWaitUpper = 1;
		target.timeOn = 5;
		target.pathHeight = 6;
		// A soldier moves along x, a classTarget along y.
		Func<float> read = () => (isSoldier == true) ? target.transform.position.x : target.transform.position.y;
		Engine.Run (2);
		target.targetShot ();
		float[] trace = fncTrace (read, 1.5f);
		fncAssertSteps (trace, 0.15);
		// Up to one step past home is allowed.
		Assert.InRange (trace[trace.Length - 1], -0.15f, 0.01f); //back home
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void PausedOrStoppedTargetHoldsStill (bool paused)
	{
		classTarget target = fncTarget (false);
		// This is just past the 1 s wait, so the target is still rising.
		Engine.Run (1.05f);
		float y = target.transform.position.y;
		Assert.InRange (y, 0.1f, 0.9f); //part way up
		classGun.isPaused = paused;
		classGun.isStoped = !paused;
		Engine.Run (1);
		Assert.Equal (y, target.transform.position.y);
		classGun.isPaused = false;
		classGun.isStoped = false;
		// 12 frames, more than the 7 steps of the whole rise.
		Engine.Run (0.2f);
		Assert.Equal (1.05f, target.transform.position.y, 4);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void MultiAreaPlatesStartHiddenAndHealToTheirTags (bool isDouble)
	{
		classTarget target = fncTarget (isDouble);
		target.isSingle = false;
		// One frame, so the scripts' Start has run.
		Engine.Run ((float)Engine.step);
		Assert.Equal (0, target.transform.FindChild ("Target_Metal_White").GetComponent<Renderer> ().material.color.a);
		Engine.Run (5);
		Assert.Equal ("Target2", fncTag (target, "Target_Metal_White"));
		if (isDouble == true)
		{
			Assert.Equal ("Target1", fncTag (target, "Target_Metal_White2"));
		}
	}

	[Fact]
	public void SoldierPopsOutAlongXHealsRepeatsAndDropsWhenShot ()
	{
		classTargetSoldier soldier = Program.fncTarget<classTargetSoldier> ("soldier", 0, true);
		soldier.isDouble = true;
		soldier.timeWaitLower = 1;
		soldier.timeWaitUpper = 1;
		soldier.timeOn = 2;
		soldier.pathHeight = 1;
		fncAssertCycle (() => soldier.transform.position.x, 1);
		Assert.Equal ("Target2", fncTag (soldier, "Target_Metal_White"));
		Assert.Equal ("Target1", fncTag (soldier, "Target_Metal_White2"));
		Assert.Equal (1.05f, soldier.transform.position.x, 4); //out again
		soldier.targetShot ();
		Engine.Run (0.5f);
		Assert.Equal (0, soldier.transform.position.x, 4);
	}
}
