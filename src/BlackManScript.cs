/*
 * Shows either a character or an item sprite on this object's SpriteRenderer and applies a fixed
 * local scale for each kind. Setup stores the textures of the two assigned sprites and, when a
 * MeshRenderer exists, puts the character texture on its material.
 */
using UnityEngine;

public class BlackManScript : MonoBehaviour
{
	public SpriteChooser SC_char;
	public SpriteChooser SC_Item;

	public Sprite AllChar;

	public Sprite Item_s;

	private Texture AllChar_Text;

	private Texture Item_Text;

	public Sprite lastSprite;

	private float lastFactor;
	
	private void Start()
	{
		Setup();
	}

	public void Setup()
	{
		AllChar_Text = AllChar.texture;
		Item_Text = Item_s.texture;
		if (GetComponent<MeshRenderer>() != null)
		{
			GetComponent<MeshRenderer>().material.SetTexture(0, AllChar_Text);
		}
	}

	public void SetImage_char(int charId)
	{
		SpriteChooser tempSC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC);
		// Character ids start at 1, so id 1 reads sprite index 0.
		Sprite tempSprite = tempSC.GetSprite(charId - 1);
		// On iPhone, or when iOS character mode is on, character 1 takes its sprite from the
		// minion stand chooser instead.
		if ((Application.platform == RuntimePlatform.IPhonePlayer) || GameStartUpManager.GetInstance().isIOSCharMode)
		{
			if (charId == 1)
			{
				tempSprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite(13);
			}
		}
		GetComponent<SpriteRenderer>().sprite = tempSprite;
		transform.localScale = new Vector3(117.4361f, 122.5595f, 1.123119f);
	}

	public void SetImage_item(int ItemPicId)
	{
		Sprite tempSprite = SC_Item.GetSprite(ItemPicId);
		GetComponent<SpriteRenderer>().sprite = tempSprite;
		transform.localScale = new Vector3(70.30248f, 73.36955f, 70.30248f);
	}

	/// <summary>
	/// Scales in proportion to the sprite size change, with Z set to 1: moving from a 100-pixel to
	/// a 200-pixel wide sprite at equal factors doubles X scale. While lastFactor is still 0, it
	/// only records the sprite and factor.
	/// </summary>
	private void setScale(Sprite newSprite, float factor = 1f)
	{
		Sprite oldSprite = lastSprite;
		Sprite _newSprite = newSprite;
		Vector3 tempS = transform.localScale + Vector3.zero;
		if (lastFactor != 0f)
		{
			tempS = new Vector3(tempS.x * _newSprite.rect.width / oldSprite.rect.width * factor / lastFactor, tempS.y * _newSprite.rect.height / oldSprite.rect.height * factor / lastFactor, 1f);
			transform.localScale = tempS + Vector3.zero;
		}
		lastFactor = factor;
		lastSprite = newSprite;
	}
}
