/*
 * Builds a diamond-shop popup from a fixed list of six packs, each cloned from a product prefab
 * into a two-column grid. Opening runs Setup and then scales the panel in from half size; Setup
 * fills itemList with pack data and then creates one clone per entry. Pack data is held in
 * UserProject objects: the charisma field carries the price shown with USD, and the profit field
 * carries the amount shown. Pressed parses a clone's name back into its index and only logs it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopDiaShopScript : MonoBehaviour {

	public GameObject product_pf;
	public Transform product_parent;
	public RectTransform Movable;
	public InAppPurchaseManager iap;

	/// <summary>
	/// Pack data read by index in setupProduct.
	/// </summary>
	List<DataObject.UserProject> itemList = new List<DataObject.UserProject>();
	/// <summary>
	/// Clones created by makeProduct, in item order.
	/// </summary>
	List<GameObject> productList = new List<GameObject>();

	void Awake()
	{
		Movable.localScale = new Vector3(0.5f, 0.5f, 1);
	}

	// Use this for initialization
	void Start () {
	}


	public void Opening()
	{
		Setup ();
		LeanTween.scale (Movable, Vector3.one, 0.4f);

	}

	public void Setup()
	{
		setItem ();
		makeProduct ();
    }

	public void Exit()
	{
		PopUpBoxScript.KillPopDiaShop ();
	}

	public void Pressed(GameObject button)
	{
		int num;
		// Clone names are set to their list index in makeProduct, so this yields that index; a
		// name that is not a number makes Convert throw.
		num = Convert.ToInt32(button.name);
		Debug.Log("Ya, You Pressed ID = " + num.ToString() + ", You Want To Buy Something?");
	}

	void setItem()
	{
		DataObject.UserProject tempUserProject = new DataObject.UserProject();

		tempUserProject.setUserProjectID(0);
		// Name built from the id just set, giving Diamond Box0 for the first pack.
		tempUserProject.setUserProjectName("Diamond Box" + tempUserProject.getUserProjectID().ToString());
		// The charisma field holds the price, which setupProduct prints with USD.
		tempUserProject.setUserProjectAbilityCharisma(1.99);
		tempUserProject.setUserProjectProfit(1000);
		itemList.Add(tempUserProject);

		tempUserProject = new DataObject.UserProject();
		tempUserProject.setUserProjectID(1);
		tempUserProject.setUserProjectName("Diamond Box" + tempUserProject.getUserProjectID().ToString());
		tempUserProject.setUserProjectAbilityCharisma(4.99);
		tempUserProject.setUserProjectProfit(5500);
		itemList.Add(tempUserProject);

		tempUserProject = new DataObject.UserProject();
		tempUserProject.setUserProjectID(2);
		tempUserProject.setUserProjectName("Diamond Box" + tempUserProject.getUserProjectID().ToString());
		tempUserProject.setUserProjectAbilityCharisma(9.99);
		tempUserProject.setUserProjectProfit(1200);
		itemList.Add(tempUserProject);

		tempUserProject = new DataObject.UserProject();
		tempUserProject.setUserProjectID(3);
		tempUserProject.setUserProjectName("Diamond Box" + tempUserProject.getUserProjectID().ToString());
		tempUserProject.setUserProjectAbilityCharisma(19.99);
		tempUserProject.setUserProjectProfit(2500);
		itemList.Add(tempUserProject);

		tempUserProject = new DataObject.UserProject();
		tempUserProject.setUserProjectID(4);
		tempUserProject.setUserProjectName("Diamond Box" + tempUserProject.getUserProjectID().ToString());
		tempUserProject.setUserProjectAbilityCharisma(39.99);
		tempUserProject.setUserProjectProfit(5500);
		itemList.Add(tempUserProject);

		tempUserProject = new DataObject.UserProject();
		tempUserProject.setUserProjectID(5);
		tempUserProject.setUserProjectName("Diamond Box" + tempUserProject.getUserProjectID().ToString());
		tempUserProject.setUserProjectAbilityCharisma(79.99);
		tempUserProject.setUserProjectProfit(12000);
		itemList.Add(tempUserProject);
	}

	void makeProduct()
	{
		// The template is switched on so clones start active, then switched off at the end so the
		// template itself stays hidden.
		product_pf.SetActive(true);
		for (int i = 0; i < itemList.Count; i++ )
		{
			GameObject temp = (GameObject)Instantiate(product_pf);
			temp.transform.parent = product_parent;
			temp.transform.localScale = Vector3.one;
			// The index as name lets Pressed recover which pack a button belongs to.
			temp.name = i.ToString();

			// Two columns at x -152 and 152, with rows 163 apart starting at y 142: index 3 lands
			// at (152, -21), index 4 at (-152, -184).
			temp.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-152 + 304 * (i % 2), 142 - 163 * (int)(i / 2), 0);

			setupProduct(i, temp);

			productList.Add(temp);
		}

		product_pf.SetActive(false);
	}


	void setupProduct(int id, GameObject _go)
	{
		ChildRedirector CR = _go.GetComponent<ChildRedirector>();
		TextInputter TI = _go.GetComponent<TextInputter>();

		// The first child's sprite is chosen by the pack index.
		CR.GetObject(0).GetComponent<SpriteChooser>().ChangeSprite(id);

		TI.PutText(0, itemList[id].getUserProjectName());
		TI.PutText(1, itemList[id].getUserProjectAbilityCharisma().ToString() + "USD");
		TI.PutText(2, itemList[id].getUserProjectProfit().ToString());


	}
}
