/*
 * Keeps an outline's alpha in proportion to its text's alpha: with a starting outline alpha of 0.8
 * and a text alpha of 0.5, Coloring sets 0.4.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutLineAlpha : MonoBehaviour {

	Text _t ;
	Outline _o;
	float colorMax ;
	float colorNow;
	// Use this for initialization
	void Awake () {
		_t = GetComponent<Text>();
		_o = GetComponent<Outline>();
		colorMax = _o.effectColor.a;
	}

	public void Coloring(Color _c){
		colorNow = _t.color.a;
		_o.effectColor = new Color(_o.effectColor.r,_o.effectColor.g,_o.effectColor.b,colorMax*colorNow);
	}
}
