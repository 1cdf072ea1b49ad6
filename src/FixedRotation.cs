/*
 * Keeps the object's world rotation at 90 degrees about x, whatever its parent does.
 */
using UnityEngine;

public class FixedRotation : MonoBehaviour {
	Vector3 fixedRotation = new Vector3(90,0,0);
	void awake () {
	}
	//technics LateUpdate() is awake only after frame is updated and AFTER  all Update() functions are called
	//so we reset the rotation no matter what happens in Update();
	void LateUpdate () {
		transform.rotation = Quaternion.Euler(fixedRotation);
	}
}
