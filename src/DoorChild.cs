/*
 * On its first hit by the ball, a switch plays its sound and animation, swaps to the replace mesh
 * and reports HitSwitch to its parent.
 */
using UnityEngine;

public class DoorChild : MonoBehaviour {
	public Mesh replace;
	private bool hitState = true;

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.name=="Sphere" && hitState){
			if(SoundManager.soundOn)
				audio.Play();
			transform.MeshFilter().mesh = replace;
			transform.parent.SendMessage("HitSwitch");
			hitState = false;
			animation.Play();
		}
	}


}
