/*
 * Starts a piece with a random spin and a small push along negative z.
 */
using UnityEngine;

public class DebriefScript : MonoBehaviour {
	void Start () {
		
		rigidbody.AddRelativeTorque(Random.Range(-2f,2f), Random.Range(-2f,2f), Random.Range(-2f,2f),ForceMode.VelocityChange);
	
		rigidbody.AddForce(0,0, Random.Range(-1.01f,-0.23f));
	}

}
