using UnityEngine;
 
[System.Serializable]

public class classTargetMetalCenter : MonoBehaviour { //reactivates the hit areas of a target
	/// <summary>
	/// Alpha 0 hides the hit area from the start. Reading material gives this renderer its own
	/// copy, so objects sharing the material stay unchanged.
	/// </summary>
	public virtual void Start ()
	{
		float newVal = 0.0f; //determines whether to turn render on or off
		Color checkColor = transform.GetComponent<Renderer>().material.color; //the new color
		checkColor.a = newVal; //set alpha color value
		transform.GetComponent<Renderer>().material.color = checkColor; //make the hit area invisible at the beginning
	}
	
	/// <summary>
	/// Heal and Heal2 differ only in the tag they restore.
	/// </summary>
	public virtual void Heal () //function that heals the target
	{
		float newVal = 0.0f; //determines whether to turn render on or off
		Color checkColor = transform.GetComponent<Renderer>().material.color; //the new color
		checkColor.a = newVal; //set alpha color value
		transform.GetComponent<Renderer>().material.color = checkColor; //reactivate target
		transform.tag = "Target1"; //set tag
	}

	public virtual void Heal2 () //function that heals the target, part 2
	{
		float newVal = 0.0f; //determines whether to turn render on or off
		Color checkColor = transform.GetComponent<Renderer>().material.color; //the new color
		checkColor.a = newVal; //set alpha color value
		transform.GetComponent<Renderer>().material.color = checkColor; //reactivate target
		transform.tag = "Target2"; //set tag
	}
}
