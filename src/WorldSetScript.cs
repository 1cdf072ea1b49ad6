using UnityEngine;

//sve vezano za "svet" i sa njime se menja
public enum TypeOfWorld
{
	RegularWorldEasy,
	RegularWorldMedium,
	RegularWorldHard,
	DoorWorld
}
public class WorldSetScript : MonoBehaviour {
	public bool free=true;
	public Transform startTarget;
	public int difficulty;
	public float playerSpeed=4f;
	public Transform nextPosition; //pomocu ovoga drzis poziciju doticnog

	//svet sa mogucnostima za bonuse i random prepreke
	public int bonusNumber=2;

	public Transform[] bonusPositions;
	public Transform[] obsticlePositions;

	public TypeOfWorld tipSveta;

	public WorldSetScript nextWorld;

	void Start () {
	
	}
}
