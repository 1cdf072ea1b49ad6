/*
 * Provides shorthand extension methods that fetch common components from a GameObject or
 * Transform, a serializable record of obstacle spawn weights per difficulty, and an empty
 * behaviour.
 */
using UnityEngine;
static class Extensions
{
	/// <summary>
	/// Each helper is a plain GetComponent call, so it returns null when the component is absent.
	/// </summary>
	public static Animator Animator(this GameObject gameObject)
	{
		return gameObject.GetComponent<Animator>();
	}
	public static TextMesh TextMesh(this GameObject gameObject)
	{
		return gameObject.GetComponent<TextMesh>();
	}
	public static SpriteRenderer SpriteRenderer(this GameObject gameObject)
	{
		return gameObject.GetComponent<SpriteRenderer>();
	}
	public static MeshFilter MeshFilter(this GameObject gameObject)
	{
		return gameObject.GetComponent<MeshFilter>();
	}
	/////////////////Transform
	public static MeshFilter MeshFilter(this Transform transform)
	{
		return transform.GetComponent<MeshFilter>();
	}
	public static Animator Animator(this Transform transform)
	{
		return transform.GetComponent<Animator>();
	}
	public static TextMesh TextMesh(this Transform transform)
	{
		return transform.GetComponent<TextMesh>();
	}
	public static SpriteRenderer SpriteRenderer(this Transform transform)
	{
		return transform.GetComponent<SpriteRenderer>();
	}
}
/// <summary>
/// Holds relative spawn weights for one obstacle at each difficulty, and each weight defaults to 1.
/// </summary>
[System.Serializable]
public class ObsticleToSpawn
{
	public GameObject obsticle;
	public float probabilityEasy = 1;
	public float probabilityMedium = 1;
	public float probabilityHard = 1;
}
public class DefinitionsScript:MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
