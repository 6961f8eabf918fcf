/*
 * Holds an array of sprites and returns one by index, logging an error and returning null when the
 * index falls outside the array.
 */
using UnityEngine;

public class smallIconSprite : MonoBehaviour {

	public Sprite[] smallIconSprites;
	public string Identifier;

	public Sprite[] GetAllSprite(){
		return smallIconSprites;
	}

	public Sprite GetSprite(int _i){
		if (_i >= smallIconSprites.Length || _i < 0) {
			Debug.LogError ("SmallIconSprite Error: Inputter Error Pos = " + _i + " But the lenght is " + smallIconSprites.Length);
			return null;
		}
		return smallIconSprites [_i];
	}
	public Sprite GetSprite(long _i){
		// The long is cast to int before the range check.
		_i = (int)_i;
		if (_i >= smallIconSprites.Length || _i < 0) {
			Debug.LogError ("SmallIconSprite Error: Inputter Error Pos = " + _i + " But the lenght is " + smallIconSprites.Length);
			return null;
		}
		return smallIconSprites [_i];
	}
	
}
