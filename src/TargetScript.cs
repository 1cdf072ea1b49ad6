/*
 * Holds per-waypoint data: the following target and the camera rotation settings.
 */
using UnityEngine;

public class TargetScript : MonoBehaviour {

	public Transform nextTarget;
	public bool rotateCamera;
	public float rotationSpeed=0.1f;
}
