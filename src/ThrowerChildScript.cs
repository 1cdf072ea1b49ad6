/*
 * Passes a trigger hit by an object named Main Camera to Baci on the parent's ThrowerScript.
 */
using UnityEngine;

//child deo objekta
public class ThrowerChildScript : MonoBehaviour {
	ThrowerScript parentScript;
	void Start () {
		parentScript=transform.parent.GetComponent<ThrowerScript>();
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.name=="Main Camera")
		{
			parentScript.Baci();
		}
	}
}
