/*
 * Empty Unity component with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewFloorBoxScript : MonoBehaviour {
}
