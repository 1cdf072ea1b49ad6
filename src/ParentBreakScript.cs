/*
 * Tracks a breakable obstacle: it counts its child pieces at start, drops or hands off the
 * obstacle once the camera rig passes it, and on Broken swaps its own mesh for the child pieces.
 */
using UnityEngine;

//ovde dobijes tacan broj svakako i posle toga unistis apropos parent koji ti ne treba
public class ParentBreakScript : MonoBehaviour {

	public int childNumber;
	public int childRootNumber;
	[HideInInspector]
	public Vector3 childKillForce=Vector3.zero;
	public ParticleSystem particli;
	public TypeOfObstical tipPrepreke;
	bool visible=false;
	bool pasive=false;

	public GameObject realParent; //drgi objekat
	
	public AudioSource zvuk1;
	public AudioSource zvuk2;
	

	public ParticleSystem bonusAdd3;
	public GameObject snopBonus;

	void Start()
	{
		childRootNumber=childNumber=0;
		// Counts each ChildBreakScript below this object, including one on this object itself;
		// childRootNumber counts only those with isRoot set.
		foreach (ChildBreakScript cs in transform.GetComponentsInChildren<ChildBreakScript>())
		{
			childNumber++;
			if(cs.isRoot)
				childRootNumber++;
		}
	
	}
	void PlayAudio()
	{
		if(SoundManager.soundOn)
		{
			if(Random.Range(0,10)>7)zvuk1.Play();
			else zvuk2.Play();
		}
	}
	void UnPasive()
	{
		pasive=false;
	}
	void Update()
	{
		if(!visible && !pasive)
		{
			// Example: realParent at z 5 and the camera's parent at z 16 gives 15 < 16, so the
			// obstacle counts as passed.
			if(realParent.transform.position.z+10< Camera.main.transform.parent.position.z)
			{

				if(tipPrepreke==TypeOfObstical.Add3)
				{
					// Keeps AddToBonus from being sent every frame until UnPasive clears the flag.
					pasive=true;
					Camera.main.transform.parent.SendMessage("AddToBonus",transform.parent.gameObject);
				}
				else Destroy(realParent);
			}
		}
	}


	void Broken()
	{
		if(!visible)//da bude jedamput
		{
			Destroy(realParent,15f);


			if(tipPrepreke==TypeOfObstical.Add3)
			{
				snopBonus.animation.Play("Snop prestaje");

				bonusAdd3.Emit(1);
				GameObject.Find("PlayerHolder").SendMessage("Add3");
			}

			visible=true;

			transform.renderer.enabled=false;
			foreach(Renderer r in transform.GetComponentsInChildren<Renderer>())
			{
				if(r.gameObject!=gameObject)
				{
					r.enabled=true;
				}
			}
		}
	}
}
