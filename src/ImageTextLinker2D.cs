/*
 * Gives index-based control over three groups of scene objects: images in ImageItem, switchable
 * extras in ExtraItem and positioned rects in RectItem, plus text toggling through the inherited
 * TextItems. Callers pass slot numbers, and each method reads the component it needs from that
 * slot. Some methods skip silently when the component is absent, while others assume it exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageTextLinker2D : TextInputter {

	public GameObject[] ImageItem = new GameObject[3];  
	public GameObject[] ExtraItem = new GameObject[3];
	public RectTransform[] RectItem = new RectTransform[0];

	//當場景載入時，有些地方的圖片由於從Resources裡面抽出時，省略在last_sprites處input
	//這個狀況造成，當場景被unload時還是會認為有些sprite還是被reference導致raise issue
	//的錯誤，所以我先強制的在場景被destroy時，移除所有的sprite。
	void OnDestroy()
	{
		for (int i = 0; i < ImageItem.Length; i++) {
			if (ImageItem [i] != null) {
				Image _img = ImageItem [i].GetComponent<Image> ();
				if (_img != null) {
					_img.sprite = null;
				}
			}
		}
	}


	//字串物件相關
	public void TextActive(int textNo,bool _b){
		TextItems [textNo].gameObject.SetActive (_b);
	}
	public void ImageActive(int imageNo,bool _b){
		ImageItem [imageNo].gameObject.SetActive (_b);
	}


	public void Fillamount (int imageNo,float factor){
		ImageItem [imageNo].GetComponent<Image> ().fillAmount = factor;
	}
	public void AlphaSprite (int imageNo,float alpha){
		// Resets the tint to white, so any hue set earlier by ColorSprite is lost.
		ImageItem [imageNo].GetComponent<Image> ().color = new Color(1,1,1,alpha);
	}
	public void ColorSprite (int imageNo,Color _color){
		ImageItem [imageNo].GetComponent<Image> ().color = _color;
	}

    public SpriteChooser GetSpriteChooser(int imageNo)
    {
        // Returns null when the slot has no SpriteChooser, so callers must check the result.
        if (ImageItem[imageNo].GetComponent<SpriteChooser>() != null)
        {
            return ImageItem[imageNo].GetComponent<SpriteChooser>();
        }
        else
        {
            return null;
        }
    }
	public void ChangeSprite(int itemNo,int SpriteNo){
		SpriteChooser _spchooser = ImageItem [itemNo].GetComponent<SpriteChooser> ();
		// Without a SpriteChooser on the slot the call does nothing.
		if (_spchooser != null) {
			_spchooser.ChangeSprite (SpriteNo);
		}
	}
	public void ChangeSpriteWithSize(int itemNo,int SpriteNo){
		SpriteChooser _spchooser = ImageItem [itemNo].GetComponent<SpriteChooser> ();
		if (_spchooser != null) {
            _spchooser.ChangeSpriteWithSize_2D(SpriteNo);
		}
	}
    public void ChangeSpriteWithSize(int itemNo, Sprite _s)
    {
        Image _image = ImageItem[itemNo].GetComponent<Image>();

        // Returning early on the same sprite keeps repeated calls from compounding the resize
        // below.
        if (_image.sprite == _s)
            return;
 
        RectTransform rt = _image.rectTransform;
        // The size scales by the new sprite rect over the old one, so going from 64x64 to 128x64
        // doubles the width; the image must already hold a sprite.
        Vector2 differenceVec = new Vector2(_s.rect.width / _image.sprite.rect.width, _s.rect.height / _image.sprite.rect.height);


        rt.sizeDelta = new Vector2(rt.sizeDelta.x * differenceVec.x, rt.sizeDelta.y * differenceVec.y);
        _image.sprite = _s;

    }
    public void ChangeSprite(int itemNo, Sprite _sprite)
    {
        Image _image = ImageItem[itemNo].GetComponent<Image>();


        if (_image != null) {
            _image.sprite = _sprite ;
        }

	}
    public void ChangeSpriteColor(int itemNo, Color _color)
    {
        Image _image = ImageItem[itemNo].GetComponent<Image>();


        if (_image != null)
        {
            _image.color = _color;
        }

    }
    public Image GetImage(int itemNo)
    {
        Image _image = ImageItem[itemNo].GetComponent<Image>();

        return _image;
    }



	public void ExtraActive(int extraNo,bool _b){
		ExtraItem [extraNo].gameObject.SetActive (_b);
	}

	public void OnlyOneActive(int extraNo){
		// Only objects whose state differs are toggled; an extraNo outside the array matches no
		// slot, so every extra is turned off.
		for (int i = 0; i < ExtraItem.Length; i++) {
			if (i == extraNo) {
				if (ExtraItem [extraNo].gameObject.activeSelf == false) {
					ExtraItem [extraNo].gameObject.SetActive (true);
				}
			} else {
				if (ExtraItem [i].gameObject.activeSelf == true) {
					ExtraItem [i].gameObject.SetActive (false);
				}
			}
		}
	}
	public void ExtraDiableAll(){
		for (int i = 0; i < ExtraItem.Length; i++) {
			if (ExtraItem [i].gameObject.activeSelf == true) {
				ExtraItem [i].gameObject.SetActive (false);
			}
		}
	}
	public void RectSetX(int rectNo,float new_x){
		// Keeps the current y and z and changes only x.
		RectItem [rectNo].anchoredPosition3D = new Vector3 (new_x, RectItem [rectNo].anchoredPosition3D.y, RectItem [rectNo].anchoredPosition3D.z);
	}
	public void RectSetY(int rectNo,float new_y){
		RectItem [rectNo].anchoredPosition3D = new Vector3 (RectItem [rectNo].anchoredPosition3D.x, new_y, RectItem [rectNo].anchoredPosition3D.z);
	}
	public void RectActive(int rectNo,bool _b){
		RectItem [rectNo].gameObject.SetActive (_b);
	}

}
