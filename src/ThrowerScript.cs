using UnityEngine;

//baca objekat na igraca kad kamera udje u zonu
public class ThrowerScript : MonoBehaviour {

	public Rigidbody objekat;
	public float brzina=15f;

	public void Baci()
	{
		objekat.transform.parent=null;
		objekat.isKinematic=false;
		objekat.velocity=(Camera.main.transform.position-objekat.transform.position).normalized*brzina;
	}
}
