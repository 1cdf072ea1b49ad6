/*
 * Kinds of obstacle; ParentBreakScript gives Add3 its own bonus handling.
 */
using UnityEngine;

public enum TypeOfObstical
{
	Regular,
	Add3,
	Add5,
	OpenDoor,
	Debrief
}
