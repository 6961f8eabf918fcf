/*
 * Shows short floating labels from a pool of ten reused text objects. Each call takes the next
 * slot in turn, creating it from AddValue_pf on first use, places and fills it, then moves it up
 * 100 units and fades it over 0.6 seconds before hiding it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FloatTextMaker : MonoBehaviour {


    public int FLOAT_TEXT_LIMIT = 10;

	public GameObject AddValue_pf;
	private List<GameObject> AddValue_list = new List<GameObject>();
    int floatTextCounter = 0;

	public void MakeFloatText_2D(Vector3 pos_2D,string _text){
		//只會有10個上限數目的文字滑動特效物件
		int i = (floatTextCounter % 10);
		//若目前清單裡的文字物件沒有目標這麼大，則執行Instantiate補足需要的文字物件
		if ( AddValue_list.Count < i + 1) {
			// Slots are created in order, so a call adds at most one object; the eleventh call
			// (counter 10) reuses slot 0.
			AddValue_list.Add (Instantiate (AddValue_pf) as GameObject);
		}

		//拿出清單上號碼為i的文字物件
		GameObject _go = AddValue_list [i];
		RectTransform movingText = _go.GetComponent<RectTransform> ();

		//顯示文字物件
		_go.SetActive (true);
		_go.transform.parent = gameObject.transform;
		_go.transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
		movingText.anchoredPosition3D = pos_2D;

		AddValue_list [i].GetComponent<Text> ().text = _text;


		//文字設為完全不透明
		Color _Color = _go.GetComponent<Text> ().color;
		_go.GetComponent<Text> ().color = new Color (_Color.r, _Color.g, _Color.b, 1.0f);


		//文字往上飄移，並且淡出
        //記得使用LeanTween這個Plugin
		LeanTween.moveY (movingText, movingText.anchoredPosition3D.y + 100, 0.6f).setOnComplete (() => {
			_go.SetActive(false);
		});
        LeanTween.textColor(movingText, new Color(_Color.r, _Color.g, _Color.b, 0.3f), 0.6f).setEase(LeanTweenType.easeInCubic)
                .setOnUpdate(movingText.GetComponent<OutLineAlpha>().Coloring);

		floatTextCounter += 1;
	}

}
