/*
 * Forwards any collision from a layer-12 object to every ChildBreakScript under the first child,
 * so each piece runs its own break logic.
 */
using UnityEngine;

public class BacabilanObjekatScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.layer==12){
			ChildBreakScript[] pieces = transform.GetChild(0).GetComponentsInChildren<ChildBreakScript>();
			foreach(ChildBreakScript piece in pieces){
				piece.OnCollisionEnter(collision);
			}
		}
	}	
}
