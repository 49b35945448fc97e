// Stand-in for the Unity engine: its frame loop on a simulated clock, coroutines, WaitForSeconds and Random.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class WaitForSeconds { //a coroutine that yields this resumes once that much game time has passed
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Random {
		private static System.Random generator = new System.Random ();

		public static void InitState (int seed) //the same seed gives the same draws
		{
			generator = new System.Random (seed);
		}

		public static float Range (float min, float max) //a float from min to max, both included
		{
			return min + (max - min) * (generator.Next (16777217) / 16777216f);
		}
	}

	public static class Engine { //runs the scene's frames on a simulated clock, without sleeping
		public const double step = 1.0 / 60; //game time of one frame, in seconds
		private static long frame; //frames run so far
		private static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour> (); //added, not yet started
		private static readonly List<Routine> routines = new List<Routine> (); //running coroutines, in start order

		private class Routine {
			public IEnumerator body; //null once finished
			public long frame; //first frame it may resume on
			public double time; //first game time it may resume at
		}

		public static void Reset () //empties the scene and sets the clock back to 0
		{
			frame = 0;
			toStart.Clear ();
			routines.Clear ();
		}

		public static void Run (float seconds) //runs the frames that fit in that much game time
		{
			for (long last = frame + (long)Math.Round (seconds / step); frame < last; )
			{
				frame++;
				MonoBehaviour[] starting = toStart.ToArray ();
				toStart.Clear ();
				foreach (MonoBehaviour behaviour in starting) //Start once, before the first frame of each
				{
					// Only Start is called here; Unity also calls Awake and OnEnable when the
					// component is added, and Update every frame.
					MethodInfo start = behaviour.GetType ().GetMethod ("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
					start?.Invoke (behaviour, null);
				}
				for (int i = 0; i < routines.Count; i++) //those started in this frame wait for the next
				{
					Routine routine = routines[i];
					if ((routine.body != null) && (frame >= routine.frame) && (frame * step >= routine.time))
					{
						fncResume (routine);
					}
				}
				routines.RemoveAll (routine => routine.body == null);
			}
		}

		internal static void fncAdd (MonoBehaviour behaviour)
		{
			toStart.Add (behaviour);
		}

		internal static void fncStartCoroutine (IEnumerator body)
		{
			Routine routine = new Routine { body = body };
			routines.Add (routine);
			fncResume (routine); //the body runs at once up to its first yield
		}

		private static void fncResume (Routine routine) //runs the body to its next yield and notes when it goes on
		{
			if (routine.body.MoveNext () == false)
			{
				routine.body = null;
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds; //null or anything else: the next frame
			routine.frame = frame + 1;
			routine.time = frame * step + ((wait == null) ? 0 : wait.seconds);
		}
	}
}
