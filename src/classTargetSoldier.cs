/*
 * A shooting-range target that slides along X. Vertical targets pop out by pathHeight after a
 * random delay and pull back after timeOn seconds or once shot. Horizontal ones randomly travel
 * pathLength to the right, wait, and return. Start picks the mode, and static targets never move.
 * Each movement step is skipped while classGun.isPaused or isStoped, and fncHeal closes every
 * cycle.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class classTargetSoldier : MonoBehaviour
{
	public bool isHorizontal;

	public bool isRight;

	public bool isDouble;

	public bool isStatic;

	private bool targetOn;

	private float offPosX;

	private float onPosX;

	private bool isShot;

	public float timeWaitUpper;

	public float timeWaitLower;

	public float timeOn;

	private float timerTime;

	public float speed;

	private float initPosX;

	private float finalPosX;

	public float pathLength;

	public float pathHeight;

	public virtual void Start()
	{
		// Both modes start from the spawn X: a target spawned at x=2 with pathHeight 1.5 pops out
		// to 3.5 and hides again at 2.
		initPosX = transform.position.x;
		finalPosX = initPosX + pathLength;
		offPosX = transform.position.x;
		onPosX = offPosX + pathHeight;
		if (!isStatic)
		{
			if (!isHorizontal)
			{
				handleTarget();
				StartCoroutine(targetTimer());
			}
			else
			{
				StartCoroutine(fncRandom());
			}
		}
	}

	public virtual void handleTarget()
	{
		StartCoroutine(fncAppear());
	}

	public virtual IEnumerator targetTimer()
	{
		while (true)
		{
			if (targetOn)
			{
				// Counts time in 0.3-second ticks matching the wait below, so a timeOn of 3 hides
				// the target after about ten ticks.
				timerTime += 0.3f;
				if (isShot || timerTime >= timeOn)
				{
					timerTime = 0;
					targetOn = false;
					StartCoroutine(fncDisappear());
				}
			}
			yield return new WaitForSeconds(0.3f);
		}
	}

	public virtual IEnumerator fncAppear()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(timeWaitLower, timeWaitUpper));
		targetOn = true;
		isShot = false;
		// Moves 0.15 per frame rather than per second, so the target can overshoot onPosX by up to
		// 0.15.
		while (transform.position.x < onPosX)
		{
			if (!classGun.isPaused && !classGun.isStoped)
			{
				float x = transform.position.x + 0.15f;
				Vector3 position = transform.position;
				position.x = x;
				transform.position = position;
			}
			yield return null;
		}
	}

	public virtual IEnumerator fncDisappear()
	{
		yield return new WaitForSeconds(0.3f);
		while (transform.position.x > offPosX)
		{
			if (!classGun.isPaused && !classGun.isStoped)
			{
				float x = transform.position.x - 0.15f;
				Vector3 position = transform.position;
				position.x = x;
				transform.position = position;
			}
			yield return null;
		}
		targetOn = false;
		StartCoroutine(fncHeal());
	}

	public virtual IEnumerator fncMoveRight()
	{
		targetOn = true;
		while (transform.position.x < finalPosX)
		{
			if (!classGun.isPaused && !classGun.isStoped)
			{
				float x = transform.position.x + speed;
				Vector3 position = transform.position;
				position.x = x;
				transform.position = position;
			}
			yield return null;
		}
		// Healing at the far end lets the target be hit again on its way back.
		StartCoroutine(fncHeal());
		yield return new WaitForSeconds(3);
		StartCoroutine(fncMoveLeft());
	}

	public virtual IEnumerator fncMoveLeft()
	{
		while (transform.position.x > initPosX)
		{
			if (!classGun.isPaused && !classGun.isStoped)
			{
				float x = transform.position.x - speed;
				Vector3 position = transform.position;
				position.x = x;
				transform.position = position;
			}
			yield return null;
		}
		targetOn = false;
		StartCoroutine(fncHeal());
	}

	public virtual IEnumerator fncRandom()
	{
		while (true)
		{
			// Only values above zero start a run, about one chance in three every 2 seconds, and
			// never while a run is active.
			float appear = UnityEngine.Random.Range(-4f, 2f);
			if (appear > 0 && !targetOn)
			{
				StartCoroutine(fncMoveRight());
			}
			yield return new WaitForSeconds(2);
		}
	}

	public virtual void targetShot()
	{
		// Only targetTimer reads this flag, so a shot does not cut short a horizontal run.
		isShot = true;
	}

	public virtual IEnumerator fncHeal()
	{
		((classTargetMetalCenter)transform.FindChild("Target_Metal_White").GetComponent(typeof(classTargetMetalCenter))).Heal2();
		if (isDouble)
		{
			((classTargetMetalCenter)transform.FindChild("Target_Metal_White2").GetComponent(typeof(classTargetMetalCenter))).Heal();
		}
		// Vertical targets loop through fncDisappear, fncHeal, handleTarget and fncAppear, while
		// horizontal ones wait for fncRandom instead.
		if (!isHorizontal)
		{
			yield return new WaitForSeconds(1);
			handleTarget();
		}
	}
}
