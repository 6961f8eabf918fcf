using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The page of an open market at the entrance (shop 0, or resource shops 1 to 4 once built):
/// Setup names it for the shop, OpenMarket slides it in, Close slides it out.
/// </summary>
public class SuperMarketScript : MonoBehaviour
{
	public GameObject ShowObject;
	public RectTransform movable;
	public Text shopName;

	private bool isOpen;

	private static SuperMarketScript instance;

	public static SuperMarketScript GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		ShowObject.SetActive(false);
	}

	public void Setup(int shopId)
	{
		// The shop names follow EntranceScript's, key 160005 + shop id.
		shopName.text = GameText.getInstance().langMap[160005 + shopId];
	}

	public void OpenMarket()
	{
		isOpen = true;
		ShowObject.SetActive(true);
		SmallUIScript.GetInstance().OutButton();
		LeanTween.cancel(movable.gameObject);
		movable.anchoredPosition3D = new Vector3(0f, -2000f, 0f);
		LeanTween.moveY(movable, 0f, 0.5f).setEase(LeanTweenType.easeOutCubic);
	}

	/// <summary>
	/// Does nothing while the page is closed, so a storage-full notice raised elsewhere does not
	/// bring the main buttons back twice.
	/// </summary>
	public void Close()
	{
		if (!isOpen)
		{
			return;
		}
		isOpen = false;
		SmallUIScript.GetInstance().InButton();
		LeanTween.cancel(movable.gameObject);
		LeanTween.moveY(movable, -2000f, 0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => {
			ShowObject.SetActive(false);
		});
	}
}
