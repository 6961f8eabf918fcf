/*
 * An empty MonoBehaviour with only an empty constructor and no fields.
 */
using UnityEngine;
using AssemblyCSharp;

public class LevelUpUnlockBoxScript : MonoBehaviour {
	

	public LevelUpUnlockBoxScript(){
	}

}
