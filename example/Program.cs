// Does the engine's part for a small range: builds one target of each kind as a scene would hold it,
// sets its fields as the inspector would, and runs 15 s of game time, printing every half second.
using System;
using UnityEngine;

public static class Program {
	public static T fncTarget<T> (string name, float x, bool isDouble) where T : MonoBehaviour, new() //a target object with its hit plates
	{
		GameObject target = new GameObject (name);
		target.transform.position = new Vector3 (x, 0, 10); //targets stand in a row, 10 ahead
		// A double target gets a second plate, Target_Metal_White2, which Main looks up by that
		// name to print its tag.
		foreach (string plateName in (isDouble == true) ? new[] { "Target_Metal_White", "Target_Metal_White2" } : new[] { "Target_Metal_White" })
		{
			GameObject plate = new GameObject (plateName);
			plate.transform.parent = target.transform;
			plate.AddComponent<Renderer> ();
			plate.AddComponent<classTargetMetalCenter> ();
		}
		// The plates are added first, so the engine starts their scripts before the target's on
		// the first frame.
		return target.AddComponent<T> ();
	}

	public static classTarget fncTarget (string name, float x, bool isDouble) //a classTarget up for 2 s after a wait of 1 to 3 s
	{
		classTarget target = fncTarget<classTarget> (name, x, isDouble);
		target.isDouble = isDouble;
		target.isSingle = !isDouble;
		target.timeWaitLower = 1;
		target.timeWaitUpper = 3;
		target.timeOn = 2;
		target.pathHeight = 1;
		return target;
	}

	public static void Main ()
	{
		UnityEngine.Random.InitState (7); //the same run every time
		classTarget right = fncTarget ("two-way right", 6, false);
		right.isHorizontal2 = true;
		right.isRight = true;
		// isRight stays false here, so this one slides toward negative x, as the tests show.
		classTarget left = fncTarget ("two-way left", 12, false);
		left.isHorizontal2 = true;
		classTarget sliding = fncTarget ("sliding", 15, false);
		sliding.isHorizontal = true;
		sliding.pathLength = 3;
		classTarget still = fncTarget ("static", 21, false);
		still.isStatic = true;
		classTargetSoldier soldier = fncTarget<classTargetSoldier> ("soldier", 24, true);
		soldier.isDouble = true;
		soldier.timeWaitLower = 1;
		soldier.timeWaitUpper = 3;
		soldier.timeOn = 2;
		soldier.pathHeight = 1;
		MonoBehaviour[] range = { fncTarget ("popup", 0, false), fncTarget ("popup double", 3, true), right, left, sliding, still, soldier };

		for (int tick = 1; tick <= 30; tick++) //15 s of game time
		{
			// Half a second is 30 frames of 1/60 s.
			Engine.Run (0.5f);
			Console.WriteLine ("t = {0:F1} s", tick * 0.5f);
			foreach (MonoBehaviour target in range)
			{
				// Every target has this plate, so only the second one needs a null check.
				string tags = target.transform.FindChild ("Target_Metal_White").tag;
				Transform second = target.transform.FindChild ("Target_Metal_White2");
				if (second != null)
				{
					tags += ", " + second.tag;
				}
				Console.WriteLine ("  {0,-14} {1}  plates: {2}", target.gameObject.name, target.transform.position, tags);
			}
		}
	}
}
