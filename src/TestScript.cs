/*
 * Draws a debug menu of IMGUI buttons that fire game features directly: submitting a random score
 * with a hash field, the hero pack offer, a random map item, a random quest character and the
 * chance box. CalculateRatio builds a log line per shop item, pairing the item's input cost (taken
 * from inventory upgrade costs) with ten times its sales price.
 */
using System;
using AssemblyCSharp;
using UnityEngine;

public class TestScript : MonoBehaviour
{
    public String name = "SampleTower";

    private void OnGUI()
    {
        // OnGUI can run several times per frame, but GUI.Button returns true only on the event
        // that completes a click, so each press sends once.
        if (GUI.Button(new Rect(10f, 10f, 200f, 50f), "Add"))
        {
            // Score falls in 4000..5999, because the int overload of Random.Range excludes the
            // upper bound.
            int num = UnityEngine.Random.Range(4000, 6000);
            string message = "SCORE_SALT_PLACEHOLDER";
            string text = StaticHelper.GetUserProfile().getUserDisplayName();
            WWWForm wWWForm = new WWWForm();
            string text2 = StaticHelper.GetUserProfile().getUserGameID().ToString();
            wWWForm.AddField("id", text2);
            wWWForm.AddField("score", num);
            wWWForm.AddField("name", text);
            // The value field is the MD5 of score, the message string and game ID, concatenated in
            // that order.
            string value = Md5Functions.ComputeHash(num.ToString() + message + text2);
            wWWForm.AddField("value", value);
            string url = "http://203.0.113.10/submit.php?";
            // The WWW constructor starts the POST; the object is not kept or awaited, so the
            // response is never read.
            WWW www = new WWW(url, wWWForm);
        }
        if (GUI.Button(new Rect(10f, 60f, 200f, 50f), "Hero Pack"))
        {
            PopUpBoxScript.CallSpecialCharPackage();
        }

        if (GUI.Button(new Rect(10f, 110f, 200f, 50f), "Show Random Item"))
        {
            MapRandomItemManager.GetInstance().ActivateImmediate();
        }
        if (GUI.Button(new Rect(10f, 160f, 200f, 50f), "Random Quest"))
        {
            QustionCharScript.GetInstance().SetupAGuy();
        }
        if (GUI.Button(new Rect(10f, 200f, 200f, 50f), "SecretBox"))
        {
            ChanceBoxScripts.GetInstance().ShowBox();
        }
    }

    /// <summary>
    /// Walks the item map by 1-based category and item keys. Each item's cost is upgrade cost
    /// divided by stock, times quantity, for resource 1, plus the same for resource 2 when its ID
    /// is nonzero.
    /// </summary>
    private void CalculateRatio()
    {
        string text = string.Empty;
        for (int i = 1; i <= ShopItemDatabase.getInstance().GetFullItemMap().Count; i++)
        {
            for (int j = 1; j <= ShopItemDatabase.getInstance().GetFullItemMap()[i].Count; j++)
            {
                DataObject.UserShopItem userShopItem = ShopItemDatabase.getInstance().GetFullItemMap()[i][j];
                int shopItemRes = userShopItem.getShopItemRes1();
                int shopItemRes2 = userShopItem.getShopItemRes2();
                DataObject.UserShopRoom userShopRoom = InventoryItemDatabase.getInstance().GetItemMap()[shopItemRes];
                int upgradeCost = userShopRoom.getUserShopRoomUpgradeCost();
                int stock = userShopRoom.getUserShopRoomStock();
                // Both operands are int, so the division truncates before the conversion to
                // double; for example, 100 / 30 gives 3.0.
                double num = upgradeCost / stock;
                double num2 = num * (double)userShopItem.getShopItemRes1Value();
                string arg = GameText.getInstance().GetShopItemName(userShopItem.getShopItemBelongRoomID(), userShopItem.getShopItemID());
                string text2 = GameText.getInstance().GetInventoryName(userShopRoom.getUserShopRoomID()) + "x" + userShopItem.getShopItemRes1Value();
                double num3 = 0.0;
                if (shopItemRes2 != 0)
                {
                    DataObject.UserShopRoom userShopRoom2 = InventoryItemDatabase.getInstance().GetItemMap()[shopItemRes2];
                    int upgradeCost2 = userShopRoom2.getUserShopRoomUpgradeCost();
                    int res2Value = userShopItem.getShopItemRes2Value();
                    int stock2 = userShopRoom2.getUserShopRoomStock();
                    // Here the multiply happens before the integer divide; for example, 100 * 2 /
                    // 30 gives 6.
                    num3 = upgradeCost2 * res2Value / stock2;
                    text2 = text2 + " + " + GameText.getInstance().GetInventoryName(userShopRoom2.getUserShopRoomID()) + "x" + userShopItem.getShopItemRes2Value();
                }
                int num4 = (int)(num2 + num3);
                string text3 = text;
                // Each log line reads name=category=cost,price×10 ( inputs ), followed by a
                // newline.
                text = string.Concat(text3, arg, "=", i, "=", num4, ",", (double)userShopItem.getShopItemSalesPrice() * 10.0, " ( ", text2, " ) ", Environment.NewLine);
            }
        }
        Debug.Log(text);
    }

    private void Start()
    {
    }
}
