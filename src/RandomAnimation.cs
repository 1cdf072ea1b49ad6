using UnityEngine;

//idle animacija random
public class RandomAnimation : MonoBehaviour {

	public AnimationClip[] animationsList;

	void Start()
	{
		// Staggers the first clip by a random delay of up to half a second.
		Invoke("PlayRandom",Random.Range(0,0.5f));
	}
	void PlayRandom()
	{
		if(animationsList.Length>0)
		{
			// The integer Random.Range excludes its upper bound, so r is always a valid index.
			int r=Random.Range(0,animationsList.Length);
			if(animationsList[r]!=null)
			animation.Play(animationsList[r].name);
		}
	}

}
