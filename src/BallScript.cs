/*
 * Runs a thrown ball's life. Fast layer-12 impacts play a sound. Once Activated, the ball waits
 * ballDuration seconds, freezes and plays its animation. After 0.51 s more it hands itself back
 * through AddBall on the camera's parent and is reparented under the balls holder.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {
	float ballDuration;
	Transform balls;
	Projector BlobShadowProjector;
	public void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.layer==12){
			if(collision.relativeVelocity.magnitude > 3.3f && SoundManager.soundOn ){
				audio.PlayOneShot(audio.clip);
			}
		}
	}
	void Start () {
		// ChildBreakScript and DoorChild recognise the ball only by the name Sphere.
		name = "Sphere";
		ballDuration = GameObject.Find("PlayerHolder").GetComponent<MainClass>().ballDuration;
		balls = GameObject.Find("balls").transform;
		BlobShadowProjector = transform.FindChild("Blob Shadow Projector").GetComponent<Projector>();
	}
	void Activated(){
		BlobShadowProjector.orthographicSize = 0.43f;
		Invoke("ubijSe",ballDuration);
	}
	void ubijSe(){
		rigidbody.velocity= Vector3.zero;
		rigidbody.isKinematic = true;
		animation.Play();
		Invoke("ubijSe2",0.51f);
	}
	void ubijSe2(){
		Camera.main.transform.parent.SendMessage("AddBall",this.gameObject);
		transform.parent= balls;
	}
}
