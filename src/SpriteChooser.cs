/*
 * Swaps the sprite shown on this object's SpriteRenderer or UI Image, either by index into item or
 * with a sprite passed in, and can also rescale the object to follow the new sprite's pixel rect.
 * Where both components exist, the plain swaps and Clear act on the SpriteRenderer, while the
 * size-aware methods are split by component. LoopSprite uses Invoke to schedule loopSprite, which
 * steps count through item every period seconds, and CancelLoop stops it. LoopSprite caches
 * theImage and SPR for the loop to use.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SpriteChooser : MonoBehaviour {

	public int ID;
	public Sprite[] item = new Sprite[5];
	private Vector2 casheSize_2D;
	private Vector3 casheSize_3D;
	private Image theImage;
	private SpriteRenderer SPR;
	/// <summary>
	/// Index of the next frame loopSprite shows; it wraps to 0 and is not reset by LoopSprite or
	/// CancelLoop, so a restarted loop resumes where it stopped.
	/// </summary>
	private int count;
	private float period = 1.0f;
	private bool loopOnce = false;
	void Awake(){

		if (gameObject.GetComponent<SpriteRenderer> () != null) {
			casheSize_3D = gameObject.transform.localScale + Vector3.zero;
		} else if (gameObject.GetComponent<Image> () != null) {
			casheSize_2D = gameObject.GetComponent<RectTransform>().sizeDelta + Vector2.zero;
		}
	}
	/// <summary>
	/// An ID at or above item.Length logs an error and leaves the sprite as it was; the
	/// SpriteRenderer is tried before the Image.
	/// </summary>
	public void ChangeSprite(int ID){
		if (ID < item.Length) {
			if (gameObject.GetComponent<SpriteRenderer> () != null) {
				gameObject.GetComponent<SpriteRenderer> ().sprite = item [ID];
			} else if (gameObject.GetComponent<Image> () != null) {
				gameObject.GetComponent<Image> ().sprite = item [ID];
			} else {
				Debug.LogError (gameObject.name + " do not have Image or SpriteRenderer");
			}
				
		} else {
			Debug.LogError("The ID is not available! Item length = "+item.Length+" ,you are calling : "+ID+" , the gameObject name is : "+gameObject.name);
		}
	}
	public void ChangeSprite(Sprite Sp){
		if (ID < item.Length) {
			if (gameObject.GetComponent<SpriteRenderer> () != null) {
				gameObject.GetComponent<SpriteRenderer> ().sprite = Sp;
			} else if (gameObject.GetComponent<Image> () != null) {
				gameObject.GetComponent<Image> ().sprite = Sp;
			} else {
				Debug.LogError (gameObject.name + " do not have Image or SpriteRenderer");
			}

		} else {
			Debug.LogError("The ID is not available! Item length = "+item.Length+" ,you are calling : "+ID+" , the gameObject name is : "+gameObject.name);
		}
	}
	public void ChangeSpriteWithSize_2D(int ID){
		Sprite sr = item [ID];
		Image img = gameObject.GetComponent<Image> ();
		Sprite old = img.sprite != null ? img.sprite : sr;
		img.sprite = sr;
		RectTransform rTF = gameObject.GetComponent<RectTransform> ();
		// The ratio compares sr with the sprite held before the change; with no previous sprite both
		// ratios are 1 and sizeDelta keeps its current value.
		Vector2 ratio = new Vector2 (sr.rect.width / old.rect.width, sr.rect.height / old.rect.height);
		// For example, an old rect of 100x50, a new rect of 200x50 and a sizeDelta of 80x40 give a
		// ratio of (2,1) and a new sizeDelta of 160x40.
		rTF.sizeDelta = new Vector2 (rTF.sizeDelta.x * ratio.x, rTF.sizeDelta.y * ratio.y);
	}
	public void ChangeSpriteWithSize_2D(Sprite _s){
		if (theImage == null) {
			theImage = gameObject.GetComponent<Image> ();
		}
		Image img = theImage;
		Sprite old = img.sprite != null ? img.sprite : _s;
		img.sprite = _s;
		RectTransform rTF = gameObject.GetComponent<RectTransform> ();
		Vector2 ratio = new Vector2 (_s.rect.width / old.rect.width, _s.rect.height / old.rect.height);
		rTF.sizeDelta = new Vector2 (rTF.sizeDelta.x * ratio.x, rTF.sizeDelta.y * ratio.y);
	}
	public void ChangeSpriteWithSize_3D(int ID){
		Sprite sr = item [ID];
		SpriteRenderer img = gameObject.GetComponent<SpriteRenderer> ();
		Sprite old = img.sprite != null ? img.sprite : sr;
		img.sprite = sr;

		Vector3 ccSize = transform.localScale + Vector3.zero;


		// The scale is multiplied by the old sprite's size over the new one's; with no previous
		// sprite both factors are 1 and only z is forced to 1.
		Vector3 selectSize = new Vector3(ccSize.x * old.rect.width/sr.rect.width, ccSize.y * old.rect.height/sr.rect.height,1f);
		// Example: an old sprite 100 wide, a new one 200 wide and a scale x of 1 give a scale x of
		// 0.5.
		transform.localScale = selectSize + Vector3.zero;
	}
	public static void ChangeSpriteWithSize_3D(Sprite sourceSprite, GameObject target){
		Sprite sr = sourceSprite;
		SpriteRenderer img = target.GetComponent<SpriteRenderer> ();
		img.sprite = sr;

		Vector3 ccSize = target.transform.localScale + Vector3.zero;


		Vector3 selectSize = new Vector3(ccSize.x * img.sprite.rect.width/sr.rect.width, ccSize.y * img.sprite.rect.height/sr.rect.height,1f);
		target.transform.localScale = selectSize + Vector3.zero;
	}
	public void ChangeSpriteWithSize_3D(Sprite _s){

		SpriteRenderer img = gameObject.GetComponent<SpriteRenderer> ();
		Sprite old = img.sprite != null ? img.sprite : _s;
		img.sprite = _s;

		Vector3 ccSize = transform.localScale + Vector3.zero;


		Vector3 selectSize = new Vector3(ccSize.x * old.rect.width/_s.rect.width, ccSize.y * old.rect.height/_s.rect.height,1f);
		transform.localScale = selectSize+ Vector3.zero;
	}
	public void Clear(){
		if (gameObject.GetComponent<SpriteRenderer> () != null) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = null;
		} else if (gameObject.GetComponent<Image> () != null) {
			gameObject.GetComponent<Image> ().sprite = null;
		}
	}
	public int getLength(){
		return item.Length;
	}
	public SpriteRenderer GetSpriteRenderer(){
		return gameObject.GetComponent<SpriteRenderer> ();
	}

	/// <summary>
	/// Returns null rather than logging for an ID at or above item.Length.
	/// </summary>
	public Sprite GetSprite(int ID){
		if (ID < item.Length) {
			return item [ID];
		} else {
			return null;
		}
	}
	/// <summary>
	/// Any pending loopSprite call is cancelled first, so a second call restarts the timer instead
	/// of running two chains; the first frame appears after one period, not at once.
	/// </summary>
	public void LoopSprite(float _period, bool _loopOnce = false){
		loopOnce = _loopOnce;
		if (theImage == null) {
			theImage = GetComponent<Image> ();
		}
		if (SPR == null) {
			SPR = GetComponent<SpriteRenderer> ();
		}

		period = _period;
		if(IsInvoking("loopSprite"))
		{
			CancelInvoke("loopSprite");
		}
		Invoke("loopSprite",period);


	}
	void loopSprite(){
		if (theImage != null) {
			// An Image gets the size-aware swap, resized by the frame-to-frame rect ratio; a
			// SpriteRenderer only gets the sprite.
			ChangeSpriteWithSize_2D (item [count]);
		}
		if (SPR != null) {
			SPR.sprite = item [count];
		}
		count++;
		Invoke ("loopSprite", period);
		// With 5 items and loopOnce set, frames 0 to 4 show, count reaches 5 after the last, the
		// call just scheduled is cancelled and count wraps to 0.
		if (count >= item.Length && loopOnce && IsInvoking("loopSprite")) {
			CancelInvoke ("loopSprite");
		}
		count = count >= item.Length ? 0 : count;
	}
	public void CancelLoop(){
		if(IsInvoking("loopSprite"))
		{
			CancelInvoke("loopSprite");
		}
	}
}
