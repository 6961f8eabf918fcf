/*
 * Loads upgrade items from a comma-separated text resource into a map keyed by item ID.
 * initDatabase picks the resource name and target map from the UpgradeItemType. initBuildingList
 * then parses the data lines and invokes the callback synchronously. projectMap becomes an alias
 * of officeItemMap or avatarItemMap, so items added through it show up in GetOfficeItemMap or
 * GetAvatarItemMap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using DataObject;


public class UpgradeItemDatabase
{
		private static UpgradeItemDatabase instance = new UpgradeItemDatabase ();
		private DispatchCallback callBack;
		private Dictionary<int,DataObject.UserUpgradeItem> officeItemMap = new Dictionary<int,DataObject.UserUpgradeItem> ();
		private Dictionary<int,DataObject.UserUpgradeItem> avatarItemMap = new Dictionary<int,DataObject.UserUpgradeItem> ();
		/// <summary>
		/// Starts as a separate map that neither getter returns; with a type other than office or
		/// avatar, it and configurePath keep their previous values.
		/// </summary>
		private Dictionary<int,DataObject.UserUpgradeItem> projectMap = new Dictionary<int,DataObject.UserUpgradeItem> ();
		private string configurePath = "ProjectList";

		public UpgradeItemDatabase ()
		{

		}

		public static UpgradeItemDatabase getInstance ()
		{
				return instance;
		}

		public Dictionary<int,DataObject.UserUpgradeItem> GetOfficeItemMap ()
		{
				return officeItemMap;
		}

		public Dictionary<int,DataObject.UserUpgradeItem> GetAvatarItemMap ()
		{
				return avatarItemMap;
		}

		public void initDatabase (MonoBehaviour mono, DispatchCallback _callBack,UpgradeItemType uit)
		{
				callBack = _callBack;
				if (uit == UpgradeItemType.office) {
						configurePath = "OfficeUpgradeItemList";
						projectMap = officeItemMap;

				} else if (uit == UpgradeItemType.avatar) {

						configurePath = "AvatarUpgradeItemList";
						projectMap = avatarItemMap;
				}
				initBuildingList ();
		}
		private void initBuildingList ()
		{

				// If the asset is missing, the as cast yields null and the next line throws
				// NullReferenceException.
				TextAsset textAsset = Resources.Load ("TextAsset/" + configurePath) as TextAsset;
				String str = textAsset.text;
				string[] allline = str.Split ('\n');
				for (int j = 0; j < allline.Length; j++) {
						String line = allline [j];
						// Skips a line that is empty or contains '#' anywhere, not only at its
						// start.
						if (line.Length > 0 && !line.Contains ("#") && line != string.Empty) {
								// Every tab and space is removed, so "101, Desk, 1.5" splits into
								// 101, Desk and 1.5, and a name loses any inner spaces.
								line = line.Replace ("\t", string.Empty);
								line = line.Replace (" ", string.Empty);
								string[] contentArray = line.Split (',');

				
								DataObject.UserUpgradeItem item = new DataObject.UserUpgradeItem ();
								item.setUpgradeItemID (int.Parse (contentArray [0]));
								item.setUpgradeItemName (contentArray [1]);
								// double.Parse uses the invariant culture, so a decimal such as
								// "1.5" reads the same on every device locale.
								item.setUpgradeItemXP (double.Parse (contentArray [2], CultureInfo.InvariantCulture));
								item.setUpgradeItemAbilityType (int.Parse (contentArray [3]));
								item.setUpgradeItemAbilityPlus (double.Parse (contentArray [4], CultureInfo.InvariantCulture));
								item.setUpgradeItemCost (double.Parse (contentArray [5], CultureInfo.InvariantCulture));
								item.setUpgradeItemUnlockLevel (double.Parse (contentArray [6], CultureInfo.InvariantCulture));
								item.setUpgradeItemUnlockOfficeLevel (double.Parse (contentArray [7], CultureInfo.InvariantCulture));
								// A repeated ID, or a second load of the same type, makes Add
								// throw ArgumentException.
								projectMap.Add (int.Parse (contentArray [0]), item);
						}
				}
		
				callBack ();
		}

		public delegate void DispatchCallback ();
}
