/*
 * Counts down by one per HitSwitch from the number of buttons and, at zero, sends DoorOpen to the
 * camera's parent; OpenDoors plays each door's animation.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {
	public GameObject[]doors;
	public GameObject []buttons;
	int doorSwitches;
	// Use this for initialization
	void Start () {
		doorSwitches = buttons.Length;
	}
	
	// Update is called once per frame
	void Update () {
		// The group destroys itself once it is 10 units behind the camera's parent on z.
		if(transform.position.z + 10f < Camera.main.transform.parent.position.z)
			Destroy(gameObject);
	}
	void HitSwitch(){
		doorSwitches -= 1;
		if(doorSwitches==0){
			Camera.main.transform.parent.SendMessage("DoorOpen",this.gameObject);
		}
	}
	void OpenDoors(){
		foreach(GameObject door in doors){
			door.transform.animation.Play();
		}
	}
}
