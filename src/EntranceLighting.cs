/*
 * Holds two public arrays of light objects, split into even and odd.
 */
using UnityEngine;

public class EntranceLighting : MonoBehaviour {
	public GameObject[] even_Light;
	public GameObject[] odd_Light;
	bool evenOpen;

	public void SetEvenOddLight () {
	}
}
