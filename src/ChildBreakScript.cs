/*
 * Each breakable piece of an obstacle comes loose when the ball strikes it hard enough for its
 * mass, when anything on layer 12 hits it, or on a fast enough layer-8 contact, and it tells the
 * parent through Broken and PlayAudio. Hit then asks the neighbours to Refresh. Each neighbour
 * uses ShouldIFall to search for an attached path to a root piece; pieces with none fall, are
 * destroyed after ten seconds and pass Refresh on.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChildBreakScript : MonoBehaviour {

	public bool showGizmos = true;
	public bool hasRootConnection = true;
	public bool isRoot;
   private bool isKicked;
    public bool check;
	public ChildBreakScript [] neighbourList;
    private Transform myTransform;

    void Awake()
    {
        myTransform = transform;
    }
	public void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.name=="Sphere") {
			if (rigidbody.isKinematic) {
				// With mass 2 the relative speed must exceed 50, so heavier pieces need harder
				// hits.
				if(collision.relativeVelocity.magnitude > 25f * rigidbody.mass) {
					myTransform.parent.SendMessage("Broken");
					if(SoundManager.soundOn)
				    	myTransform.parent.SendMessage("PlayAudio");
					myTransform.parent.GetComponent<ParentBreakScript>().childKillForce = Vector3.ClampMagnitude (collision.relativeVelocity, 1f);
					rigidbody.isKinematic = false;
					Destroy(gameObject, 10f);
					myTransform.parent.GetComponent<ParentBreakScript>().particli.transform.position = collision.contacts[0].point;
					myTransform.parent.GetComponent<ParentBreakScript>().particli.Emit(10);
					rigidbody.AddForceAtPosition(Vector3.ClampMagnitude (collision.relativeVelocity, 5f),collision.contacts[0].point,ForceMode.Impulse);
					// The ball is stopped, then sent on at 0.8 of the relative velocity divided by
					// one plus the piece's mass; with mass 1 it keeps 40%.
					collision.gameObject.rigidbody.velocity=Vector3.zero;
					
					collision.gameObject.rigidbody.velocity=collision.relativeVelocity * 0.8f / (1+rigidbody.mass);
					Hit();//break others!
				}
			} else if(myTransform.parent!=null && SoundManager.soundOn){
				myTransform.parent.SendMessage("PlayAudio");
			}
		} else if(collision.gameObject.layer == 12){
			if (rigidbody.isKinematic) {
				Debug.Log( name + "#" + transform.parent.name);
				myTransform.parent.SendMessage("Broken");
				if(SoundManager.soundOn)
				    transform.parent.SendMessage("PlayAudio");
				myTransform.parent.GetComponent<ParentBreakScript>().childKillForce = Vector3.ClampMagnitude (collision.relativeVelocity, 1f);
				rigidbody.isKinematic = false;
				Destroy(gameObject, 10f);
				myTransform.parent.GetComponent<ParentBreakScript>().particli.transform.position = collision.contacts[0].point;
				myTransform.parent.GetComponent<ParentBreakScript>().particli.Emit(10);
				rigidbody.AddForceAtPosition(Vector3.ClampMagnitude (collision.relativeVelocity, 5f),collision.contacts[0].point,ForceMode.Impulse);
                Hit();
            }
		}else if(rigidbody.isKinematic && collision.gameObject.layer==8){
			if(collision.relativeVelocity.magnitude > 0.8f ){
				if(myTransform.parent!=null){
					myTransform.parent.SendMessage("Broken");
                    Hit();
                }
					
				rigidbody.isKinematic = false;
				rigidbody.AddForceAtPosition(collision.relativeVelocity * 0.1f,collision.contacts[0].point,ForceMode.Impulse);
			}
		} else if(collision.gameObject.layer==8){
			if(myTransform.parent!=null){
				myTransform.parent.SendMessage("Broken");
                Hit();
            }
			rigidbody.AddForceAtPosition(collision.relativeVelocity*0.1f,collision.contacts[0].point,ForceMode.Impulse);
		}
	}
   private void Refresh()
   {
        check = false;
        List<ChildBreakScript> visited = new List<ChildBreakScript>();
        if( ShouldIFall(visited))
		{
			Vector3 flyAwayForce = Vector3.zero;
			bool flyAway = false;
			// For Add3 obstacles a falling piece is thrown along the stored childKillForce plus a
			// random offset of up to 1.3 per axis.
			if(myTransform.parent.GetComponent<ParentBreakScript>().tipPrepreke == TypeOfObstical.Add3) { //fly away
				flyAway = true;
				flyAwayForce = myTransform.parent.GetComponent<ParentBreakScript>().childKillForce 
									+ new Vector3(Random.Range(-1.3f,1.3f),
										Random.Range(-1.3f,1.3f),
										Random.Range(-1.3f,1.3f));
			}
			check = true;
            isKicked = true;
            // Detaching before notifying neighbours matters, because ShouldIFall treats a piece
            // without a parent as already fallen and routes no support through it.
            myTransform.parent = null;
            rigidbody.isKinematic = false;
            Destroy(this.gameObject, 10f);
			if(flyAway){
				rigidbody.AddForce(flyAwayForce,ForceMode.Impulse);//prepreka cestica leti
			}
			foreach(ChildBreakScript neighbour in neighbourList)
            {
				if(neighbour!=null && neighbour.transform.parent!=null){
                	neighbour.SendMessage("Refresh");
				}
            }
        }else{
			check = true;
		}
   }

    /// <summary>
    /// Depth-first search over neighbourList, with visited holding the pieces already searched; true
    /// means no attached path leads to a root piece.
    /// </summary>
    private bool ShouldIFall(List<ChildBreakScript> visited)
    {
		// Meeting an already visited piece counts as falling, so a ring of pieces cannot hold
		// itself up.
		foreach(ChildBreakScript piece in visited) {
			if(piece == this)
				return true;
		}
        if (isKicked || transform.parent==null)
            return true;

        if (isRoot)
        {
            return false;
        }
        else {
            bool momCondition = true;
			visited.Add(this);
            foreach (ChildBreakScript neighbour in neighbourList)
            {
                // Once one neighbour reports support, && short-circuits and the remaining
                // neighbours are not searched.
                momCondition = momCondition && neighbour.ShouldIFall(visited);
            }
            
            return momCondition;
        }
    }
    private void Hit()
    {
        isKicked = true;
        myTransform.parent = null;
        foreach (ChildBreakScript neighbour in neighbourList)
        {
			if(neighbour!=null && neighbour.transform.parent!=null){
				neighbour.SendMessage("Refresh");
			}
        }
    }

}
