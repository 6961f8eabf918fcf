/*
 * Forces the attached RectTransform to the pivot, anchors, offsets, size and position set in the
 * inspector, at runtime in Awake and in the editor through OnValidate whenever a field changes.
 */
using UnityEngine;

public class MagicCanvas : MonoBehaviour {

	public Vector2 anchorMin;
	public Vector2 anchorMax;
	public float Left = 0f;
	public float Right = 0f;
	public Vector3 AnchoredPosition3D = Vector3.zero;
	public Vector2 Width_Height;
	public Vector2 Pivot = new Vector2(0.5f,0.5f);


	void Awake(){
		var rect = GetComponent<RectTransform>();
		rect.pivot = Pivot;
		rect.anchorMin = anchorMin;
		rect.anchorMax = anchorMax;
		rect.offsetMin = new Vector2(Left,rect.offsetMin.y);
		rect.offsetMax = new Vector2(Right,rect.offsetMax.y);
		// sizeDelta and then anchoredPosition3D are assigned after the offsets and overwrite what
		// Left and Right set, so Width_Height and AnchoredPosition3D decide the final rect.
		rect.sizeDelta = Width_Height;
		rect.anchoredPosition3D = AnchoredPosition3D;
	}

	void OnValidate(){
		var rect = GetComponent<RectTransform>();
		rect.pivot = Pivot;
		rect.anchorMin = anchorMin;
		rect.anchorMax = anchorMax;
		rect.offsetMin = new Vector2(Left,rect.offsetMin.y);
		rect.offsetMax = new Vector2(Right,rect.offsetMax.y);
		rect.sizeDelta = Width_Height;
		rect.anchoredPosition3D = AnchoredPosition3D;
	}
}
