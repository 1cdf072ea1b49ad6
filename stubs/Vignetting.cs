/*
 * Stand-in for the vignetting camera image effect of the engine's standard assets: a plain behaviour
 * that the game switches off on slow devices; nothing is drawn.
 */
using UnityEngine;

public class Vignetting : MonoBehaviour {
}
