/*
 * Draws an 80-pixel square GUI button labelled "reporter on" near the top-left corner.
 */
using UnityEngine;

public class reportChecker : MonoBehaviour
{
	private void OnGUI()
	{
		if (GUI.Button(new Rect(10f, 10f, 80f, 80f), "reporter on"))
		{
		}
	}
}
