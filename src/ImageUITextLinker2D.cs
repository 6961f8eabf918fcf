/*
 * Gives slot-numbered access to a set of UI images, extra objects and the inherited TextItems, so
 * callers can toggle, fill, swap sprites or resize each slot. Sprite changes go either through a
 * SpriteChooser on the slot or straight to its Image. OnDestroy clears the sprite of every image
 * slot that has an Image.
 */
using UnityEngine;

public class ImageUITextLinker2D : UITextInputter {

	public GameObject[] ImageItem         = new GameObject[3];
	public GameObject[] ExtraItem         = new GameObject[3];




	void OnDestroy(){
		for(int i = 0 ; i < ImageItem.Length ; i++){
			var _image = ImageItem[i].GetComponent<UnityEngine.UI.Image>();
			if(_image!=null)_image.sprite = null;
		}
	}

	public void TextActive(int textNo , bool _b){
		TextItems[textNo].gameObject.SetActive(_b);
	}

	public void ImageActive(int imageNo , bool _b){
		ImageItem[imageNo].gameObject.SetActive(_b);
	}

	/// <summary>
	/// Unity clamps fillAmount to 0..1, and it only shows when the Image uses the Filled type.
	/// </summary>
	public void Fillamount(int imageNo , float factor){
		ImageItem[imageNo].GetComponent<UnityEngine.UI.Image>().fillAmount = factor;
	}

	public void ChangeSprite(int itemNo , int SpriteNo){
		SpriteChooser sprite = ImageItem[itemNo].GetComponent<SpriteChooser>();
		if(sprite!=null)
			sprite.ChangeSprite(SpriteNo);
	}

	public void ChangeSpriteWithSize(int itemNo , int SpriteNo){
		SpriteChooser sprite = ImageItem[itemNo].GetComponent<SpriteChooser>();
		if(sprite!=null)
			sprite.ChangeSpriteWithSize_2D(SpriteNo);
	}

	public void ChangeSpriteWithSize(int itemNo , Sprite _s){
		UnityEngine.UI.Image image = ImageItem[itemNo].GetComponent<UnityEngine.UI.Image>();
		RectTransform rect  = this.gameObject.GetComponent<RectTransform>();

		// This is the ratio of the new sprite's size to the slot's current sprite, so the slot
		// must already hold a sprite; for example, going from 100x50 to 200x50 gives (2, 1).
		Vector2 multipier = new Vector2 (_s.rect.width / image.sprite.rect.width, _s.rect.height / image.sprite.rect.height);

		// This scales this object's RectTransform, not the slot's, so in the example above its
		// width doubles and its height stays the same.
		rect.sizeDelta = new Vector2(rect.sizeDelta.x * multipier.x, rect.sizeDelta.y * multipier.y);
		image.GetComponent<UnityEngine.UI.Image>().sprite = _s;
	}

	public void ChangeSprite(int itemNo , Sprite _sprite){
		UnityEngine.UI.Image image = ImageItem[itemNo].GetComponent<UnityEngine.UI.Image>();
		if(image!=null){
			image.sprite = _sprite;
		}
	}

	public void ExtraActive(int extraNo , bool _b){
		ExtraItem[extraNo].gameObject.SetActive(_b);
	}

	public void OnlyOneActive(int extraNo){

		// If extraNo matches no index, every extra item is deactivated.
		for(int i = 0 ; i  < ExtraItem.Length ; i++){
			if(i == extraNo){
				if(ExtraItem[extraNo].gameObject.activeSelf == false)
				ExtraItem[extraNo].gameObject.SetActive(true);
			}else {
				if(ExtraItem[i].gameObject.activeSelf == true)
				ExtraItem[i].gameObject.SetActive(false);
			}
		}
	}

}
