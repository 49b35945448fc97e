using UnityEngine;
using System.Collections;
 
/// <summary>
/// Each target runs its own endless coroutine cycle. Vertical and 2-way targets repeat appear,
/// timer, retreat and heal, while horizontal targets are driven by fncRandom instead. Movement
/// coroutines hold still while classGun reports paused or stopped.
/// </summary>
[System.Serializable]

public class classTarget : MonoBehaviour { //class deals with the behavior of targets
	// Member Fields

	public bool isHorizontal; //if target moves horizontally
	public bool isHorizontal2; //if target only has horizontal movement (not timer)
	/// <summary>
	/// For isHorizontal2 targets, true slides the target right to appear and false slides it left.
	/// </summary>
	public bool isRight; //if target only moves in one direction
	public bool isDouble; //if target has 2 hit areas
	public bool isStatic; //if target is static, no movement leftishly
	public bool isSingle; //if target has 1 hit area
	private bool targetOn; //initially, target is off to the side
	private float offPosY; //off screen Y position of the target, will be the one that is not on the screen
	private float onPosY; //on screen Y position of the target, will be the one that is on the screen
	private float offPosX; //horizontal off screen position
	private float onPosX; //horizontal on screen position
	private bool isShot = false; //if target has been shot
	public float timeWaitUpper; //what the upper bound on time wait is between target appearing and disappearing
	public float timeWaitLower; //what the lower bound on time wait is between target appearing and disappearing
	public float timeOn; //timeOn for the target
	private float timerTime = 0; //timer time
	public float speed = 0.03f; //speed of the target
	private float initPosX; //initial position X on the screen
	private float finalPosX; //final position X on the screen for movement
	/// <summary>
	/// Only fncMoveRight and fncMoveLeft use pathLength.
	/// </summary>
	public float pathLength = 0; //path length for movement, has to be positive
	/// <summary>
	/// pathHeight sets both the vertical rise and the sideways reach of 2-way targets.
	/// </summary>
	public float pathHeight = 0; //how high above the ground should the target go, has to be positive
	
	public virtual void Start () {
		initPosX = transform.position.x; //get the initial position
		finalPosX = initPosX + pathLength; //calculate the final position
		
		offPosY = transform.position.y; //set the off screen position to be the current position of the target
		
		onPosY = offPosY + pathHeight; //set the on screen position to be the off screen position + the path height
		offPosX = transform.position.x; //get initial X position
		if (isRight == true) //if target will only move one direction
		{
			// For example, offPosX 2 and pathHeight 3 give onPosX 5, or -1 when isRight is false.
			onPosX = offPosX + pathHeight; //set the on screen position to be the off screen position + the path height
		}
		else //if target will move both directions
		{
			onPosX = offPosX - pathHeight; //set the on screen position to be the off screen position - the path height
		}
		
		// Static targets start no coroutine here, so they never move or heal through this class.
		if (isStatic == false) //if target will be moving
		{
			if (isHorizontal == false) //if target will be moving up and down
			{
				// handleTarget starts the first appearance, and targetTimer then runs alongside it
				// for the life of the object.
				handleTarget (); //handle the target, figure out if horizontal or vertical movement
				StartCoroutine (targetTimer ()); //start timer
			}
			else //target will be moving left and right
			{
				StartCoroutine (fncRandom ()); //do random calculation to see if target should move right
			}
		}
	}
	
	public virtual void handleTarget () //function that handles the target
	{
		if (isHorizontal2 == false) //if not a 2-way target
		{
			StartCoroutine (fncAppear ()); //make target appear
		}
		else if (isRight == true) //if it is a 2-way target, and target 1
		{
			StartCoroutine (fncAppear2 ());
		}
		else //if it is a 2-way target, and target 2
		{
			StartCoroutine (fncAppear3 ());
		}
	}
	
	public virtual IEnumerator targetTimer () //function that will keep track of target time on, and will decide when to make the target disappear
	{
		while (true == true) //forever
		{
			if (targetOn == true) //if target is on screen
			{
				// Each tick adds 0.3 to match the 0.3 s wait, so timeOn is roughly in seconds:
				// timeOn 3 takes 10 ticks. Counting starts once targetOn is set, so the travel
				// into view counts toward timeOn.
				timerTime += 0.3f; //update timer
				// A shot is only seen on the next tick, up to 0.3 s after targetShot.
				if ((isShot == true) || (timerTime >= timeOn)) //if target has been shot or timeOn has been exceeded
				{
					timerTime = 0; //reset timer
					targetOn = false; //target is leaving the screen, so the timer waits for the next appearance
					if (isHorizontal2 == false) //if not a 2-way target
					{
						StartCoroutine (fncDisappear ()); //make target disappear
					}
					else if (isRight == true) //if it is a 2-way target, and target 1
					{
						StartCoroutine (fncDisappear2 ());
					}
					else //if it is a 2-way target, and target 2
					{
						StartCoroutine (fncDisappear3 ());
					}	
				}
			}
			
			
			yield return new WaitForSeconds(0.3f);
		}
	}
	
	public virtual IEnumerator fncAppear3 () //function that makes target appear again, function is to go from off screen to an on screen position
	{
		// A new random delay is drawn for every appearance, not once per target.
		float timeWait = Random.Range(timeWaitLower, timeWaitUpper); //determine a random wait time for the target to appear
		yield return new WaitForSeconds (timeWait); //wait for time determined above
		targetOn = true; //target is now on the screen
		// Clearing isShot here keeps a shot from the previous showing from ending this one.
		isShot = false; //the target has not been shot
		// The target moves 0.15 per frame whatever the frame time, and the loop stops only once it
		// is past onPosX, so it can overshoot by less than 0.15.
		while (transform.position.x > onPosX) //while new position has not been reached
		{
			if ((classGun.isPaused == false) && (classGun.isStoped == false)) //if game is not paused and not stopped
			{
				float newX = transform.position.x - 0.15f; //update new X position
				Vector3 newPos = transform.position; //get position
				newPos.x = newX; //update X position
				transform.position = newPos; //set the new position
			}
			yield return null;
		}
	}
	
	public virtual IEnumerator fncDisappear3 () //function that makes target disappear again, function is to go from an on screen to off screen position
	{
		// The target holds at its on position for 0.3 s before it retreats.
		yield return new WaitForSeconds(0.3f); //wait for 0.3 seconds
		while (transform.position.x < offPosX) //while new position has not been reached
		{
			if ((classGun.isPaused == false) && (classGun.isStoped == false)) //if game is not paused and not stopped
			{
				float newX = transform.position.x + 0.15f; //update new X position
				Vector3 newPos = transform.position; //get position
				newPos.x = newX; //update X position
				transform.position = newPos; //set the new position
			}
			yield return null;
		}
		// Once the target is fully back, fncHeal restarts the cycle after 1 s.
		targetOn = false; //target is no longer on the screen
		StartCoroutine (fncHeal ()); //heal the target
	}
	
	public virtual IEnumerator fncAppear2 () //function that makes target appear again, function is to go from off screen to an on screen position
	{
		float timeWait = Random.Range(timeWaitLower, timeWaitUpper); //determine a random wait time for the target to appear
		yield return new WaitForSeconds (timeWait); //wait for time determined above
		targetOn = true; //target is now on the screen
		isShot = false; //the target has not been shot
		while (transform.position.x < onPosX) //while new position has not been reached
		{
			if ((classGun.isPaused == false) && (classGun.isStoped == false)) //if game is not paused and not stopped
			{
				float newX = transform.position.x + 0.15f; //update new X position
				Vector3 newPos = transform.position; //get position
				newPos.x = newX; //update X position
				transform.position = newPos; //set the new position
			}
			yield return null;
		}
	}
	
	public virtual IEnumerator fncDisappear2 () //function that makes target disappear again, function is to go from an on screen to off screen position
	{
		yield return new WaitForSeconds(0.3f); //wait for 0.3 seconds
		while (transform.position.x > offPosX) //while new position has not been reached
		{
			if ((classGun.isPaused == false) && (classGun.isStoped == false)) //if game is not paused and not stopped
			{
				float newX = transform.position.x - 0.15f; //update new X position
				Vector3 newPos = transform.position; //get position
				newPos.x = newX; //update X position
				transform.position = newPos; //set the new position
			}
			yield return null;
		}
		targetOn = false; //target is no longer on the screen
		StartCoroutine (fncHeal ()); //heal the target
	}
	
	public virtual IEnumerator fncAppear () //function that makes target appear again, function is to go from off screen to an on screen position
	{
		float timeWait = Random.Range(timeWaitLower, timeWaitUpper); //determine a random wait time for the target to appear
		yield return new WaitForSeconds (timeWait); //wait for time determined above
		targetOn = true; //target is now on the screen
		isShot = false; //the target has not been shot
		// For example, with pathHeight 1 the target rises in 7 frames and stops 1.05 above
		// offPosY.
		while (transform.position.y < onPosY) //while new position has not been reached
		{
			if ((classGun.isPaused == false) && (classGun.isStoped == false)) //if game is not paused and not stopped
			{
				float newY = transform.position.y + 0.15f; //update new Y position
				Vector3 newPos = transform.position; //get position
				newPos.y = newY; //update Y position
				transform.position = newPos; //set the new position
			}
			yield return null;
		}
	}
	
	public virtual IEnumerator fncDisappear () //function that makes target disappear again, function is to go from an on screen to off screen position
	{
		yield return new WaitForSeconds(0.3f); //wait for 0.3 seconds
		while (transform.position.y > offPosY) //while new position has not been reached
		{
			if ((classGun.isPaused == false) && (classGun.isStoped == false)) //if game is not paused and not stopped
			{
				float newY = transform.position.y - 0.15f; //update new Y position
				Vector3 newPos = transform.position; //get position
				newPos.y = newY; //update Y position
				transform.position = newPos; //set the new position
			}
			yield return null;
		}
		targetOn = false; //target is no longer on the screen
		StartCoroutine (fncHeal ()); //heal the target
	}
	
	public virtual IEnumerator fncMoveRight () //function that makes the target move to the right
	{
		// Setting targetOn as the move starts makes fncRandom skip starting another move on the way
		// out, during the 3 s hold and on the return.
		targetOn = true; //target is now on
		// speed is in units per frame, so pathLength 3 at speed 0.03 takes 100 frames.
		while (transform.position.x < finalPosX) //while new position has not been reached
		{
			if ((classGun.isPaused == false) && (classGun.isStoped == false)) //if game is not paused and not stopped
			{
				float newX = transform.position.x + speed; //update new X position
				Vector3 newPos = transform.position; //get position
				newPos.x = newX; //update X position
				transform.position = newPos; //set the new position
			}
			yield return null;
		}
		
		StartCoroutine (fncHeal ());
		yield return new WaitForSeconds(3); //wait 3 seconds
		StartCoroutine (fncMoveLeft ()); //start movement to the left
	}
	
	public virtual IEnumerator fncMoveLeft () //function that makes the target move to the left
	{
		while (transform.position.x > initPosX) //while new position has not been reached
		{
			if ((classGun.isPaused == false) && (classGun.isStoped == false)) //if game is not paused and not stopped
			{
				float newX = transform.position.x - speed; //update new X position
				Vector3 newPos = transform.position; //get position
				newPos.x = newX; //update X position
				transform.position = newPos; //set the new position
			}
			yield return null;
		}
		
		targetOn = false; //target is no longer on
		StartCoroutine (fncHeal ());
	}
	
	public virtual IEnumerator fncRandom () //function that produces a random number to see if target will appear
	{
		while (true == true) //forver
		{
			// The value is a float from -4 to 2, positive about one time in three, and it is
			// checked every 2 s.
			float appear = Random.Range (-4f, 2f); //produce a random number
			if ((appear > 0) && (targetOn == false)) //if target should move to the right, and target is off screen
			{
				StartCoroutine (fncMoveRight ()); //start movement to the right
			}
			yield return new WaitForSeconds(2); //wait 2 seconds
		}
	}
	
	public virtual void targetShot () //function that is called from the gun script, to let the target handler know that the target has been shot
	{
		isShot = true; //target has been shot to true
	}


	public virtual IEnumerator fncHeal () //function that heals the target, which makes it hittable again
	{
		if (isSingle == true) //if there is only one hit area
		{
			// This needs a child named "Target_Metal_White" carrying classTargetMetalCenter. Find
			// returns null without it, and the call then throws.
			classTargetMetalCenter script = (classTargetMetalCenter)transform.FindChild ("Target_Metal_White").GetComponent (typeof(classTargetMetalCenter)); //access target healing function
			script.Heal (); //heal the target
		}
		if (isSingle == false) //if there are more than one hit areas
		{
			// Multi-area targets restore the first area through Heal2 (tag "Target2") and the
			// second through Heal (tag "Target1").
			classTargetMetalCenter script = (classTargetMetalCenter)transform.FindChild ("Target_Metal_White").GetComponent (typeof(classTargetMetalCenter)); //access target healing function
			script.Heal2 (); //heal the target
			if (isDouble == true) //if there is a second hit area
			{
				script = (classTargetMetalCenter)transform.FindChild ("Target_Metal_White2").GetComponent (typeof(classTargetMetalCenter)); //access target healing function
				script.Heal (); //heal the target
			}
		}
		// Horizontal targets are restarted by fncRandom, so they do not re-enter the cycle here.
		if (isHorizontal == false) //if target is not horizontal
		{
			// This leaves a 1 s gap between reaching off screen and the next random appear delay.
			yield return new WaitForSeconds(1); //wait for 1 second
			handleTarget (); //handle the target position
		}
	}
}
