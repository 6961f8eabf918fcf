using System.Linq;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using Xunit;

// A room's stock: a seller stocking products on a new room's belt.
public class RoomStockAndOfficeTests : System.IDisposable
{
	readonly UserProfile profile;

	public RoomStockAndOfficeTests()
	{
		profile = EconomyTests.Profile();
		TowerScene.Tower();
		StaffRig.Single<BigUIScript>();
		StaffRig.Single<SmallUIScript>();
		StaffRig.Ship<TextInputter>("Ellis/NotificationText");
	}

	public void Dispose()
	{
		StaffRig.Close();
		EngineLoop.Run(3f, 1f); // what the pages left queued (delayed calls, tweens) runs out here, not in a later test
	}

	/// <summary>A room's seller (its first employee): employee 4.</summary>
	UserEmployee Seller(int floor)
	{
		UserEmployee seller = profile.getUserEmployeeMap()[4];
		profile.getUserShopRoomMap()[floor].getUserShopRoomEmployeeMap()[1] = seller;
		seller.setEmployeeWorkingFloor(floor);
		return seller;
	}

	/// <summary>A player's drag of a product from the stocking panel onto the seller (the panel's drop area, under the mouse).</summary>
	static void Drag(CharAssignUIScript panel, int product)
	{
		GameObject icon = TowerScene.With<RectTransform>(panel.transform).gameObject;
		icon.name = product.ToString();
		panel.outFlash.anchoredPosition = Vector2.zero;
		panel.outFlash.sizeDelta = new Vector2(5000, 5000);
		panel.OnBeginDrag(icon);
		Input.MouseHeld = true;
		try
		{
			EngineLoop.Frame(0.1f);
		}
		finally
		{
			Input.MouseHeld = false;
		}
		panel.OnEndDrag();
	}

	[Fact]
	public void ANewRoomsSellerTakesAProductQueuesASecondAndRefusesAThird()
	{
		UserEmployee seller = Seller(1);
		// The storage holds the ingredients of the first floor's product 1 for many.
		UserShopItem product = profile.getUserShopRoomMap()[1].getUserShopRoomItemMap()[1];
		foreach (int res in new[] { (int)product.getShopItemRes1(), (int)product.getShopItemRes2() })
			if (res != 0) profile.getUserProjectInventoryMap()[res] = fakeProfile.CreateInventory(res, 100);
		// The product images are the product icons' first images; the products' art is not shipped (ShopItemUtils finds
		// no icon), so the icons hold none.
		CharAssignUIScript panel = StaffRig.Page<CharAssignUIScript>(p => p.ProdImage = p.Product_ITL.Select(icons => icons.GetImage(0)).ToArray());
		foreach (ImageTextLinker2D icons in panel.Product_ITL.Append(panel.Header_ITL).Append(panel.XPMenuII_ITL))
			foreach (GameObject icon in icons.ImageItem) icon.GetComponent<UnityEngine.UI.Image>().sprite = null;
		EngineLoop.Frame(0.1f); // it starts hidden; ZoomUIScript shows it for the zoomed floor's seller
		panel.gameObject.SetActive(true);
		panel.Setup(0, seller);

		Drag(panel, 1);
		// The floor objects have no building (FloorPf/*, not shipped): showing the queued product's icon on the floor
		// stops there, after the product is queued.
		Assert.Contains("at SingleFloorScript.CheckProduct(", Assert.ThrowsAny<System.Exception>(() => Drag(panel, 1)).StackTrace);
		Drag(panel, 1);

		Assert.Equal(1, (int)seller.getEmployeeStockItemId());
		Assert.True(seller.getEmployeeStock() > 0);
		Assert.Single(seller.getEmployeeWorkingQueue());
	}
}
