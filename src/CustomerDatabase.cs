/*
 * Seeds the user profile with a fixed roster of customers and picks one of them at random.
 * InitCustomerToProfile writes 29 UserCustomer entries into the profile's customer map under keys
 * 1 to 29, and each key equals the id set on its entry. RandomAvailableCustomer reads that same
 * map through StaticHelper.GetUserProfile. It needs the map to be filled first, as the seeding
 * does, with keys running without gaps from 1. Both methods are static, and the only state they
 * share is that customer map.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DataObject;


/// <summary>
/// Holds no instance state of its own: every piece of data lives in the profile returned by
/// StaticHelper.GetUserProfile.
/// </summary>
public class CustomerDatabase {
	public CustomerDatabase ()
	{
	}

	/// <summary>
	/// Fills the profile's customer map with 29 entries. Every entry starts at level 1, and the
	/// type, cash, gender, picture and unlock id values are hard-coded. Each Add uses a key that is
	/// not yet in the map only when the map starts without keys 1 to 29, so this should run once
	/// per fresh profile.
	/// </summary>
	public static void InitCustomerToProfile()
	{
		// The map is fetched from this profile on every Add, so each entry lands in the same
		// shared profile that RandomAvailableCustomer later reads.
		UserProfile profile = StaticHelper.GetUserProfile ();

		// A single variable is reused, but each block assigns a new UserCustomer before setting
		// fields, so the entries stay separate objects.
		UserCustomer cus = new UserCustomer ();
		cus.setUserCustomerId (1);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (0);
		cus.setUserCustomerCash (100.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (0);
		// The key passed to Add matches the id set on the entry. Keep the two equal, because the
		// random picker looks entries up by key while walking 1 to Count.
		profile.getUserCustomerMap ().Add (1, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (2);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (0);
		cus.setUserCustomerCash (100.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (0);
		profile.getUserCustomerMap ().Add (2, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (3);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (1);
		cus.setUserCustomerCash (120.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (2);
		cus.setUserCustomerUnlockId (0);
		profile.getUserCustomerMap ().Add (3, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (4);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (1);
		cus.setUserCustomerCash (120.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (0);
		profile.getUserCustomerMap ().Add (4, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (5);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (2);
		cus.setUserCustomerCash (150.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (2);
		cus.setUserCustomerUnlockId (0);
		profile.getUserCustomerMap ().Add (5, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (6);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (2);
		cus.setUserCustomerCash (150.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (0);
		profile.getUserCustomerMap ().Add (6, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (7);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (3);
		cus.setUserCustomerCash (200.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (0);
		profile.getUserCustomerMap ().Add (7, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (8);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (0);
		cus.setUserCustomerCash (240.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (2);
		cus.setUserCustomerUnlockId (0);
		profile.getUserCustomerMap ().Add (8, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (9);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (0);
		cus.setUserCustomerCash (280.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (0);
		profile.getUserCustomerMap ().Add (9, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (10);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (5);
		cus.setUserCustomerCash (300.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (0);
		// Customers 1 to 10 all have unlock id 0. Their cash rises from 100 to 300 across the
		// first ten ids.
		profile.getUserCustomerMap ().Add (10, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (11);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (9);
		cus.setUserCustomerCash (500.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		// From id 11 onward the unlock id is above zero and grouped. Ids 11 to 15 have unlock 1
		// and 500 cash, ids 16 to 20 have unlock 2 and 800 cash, ids 21 to 24 have unlock 3 and
		// 1000 cash, and ids 25 to 29 have unlock 4 and 2000 cash.
		cus.setUserCustomerUnlockId (1);
		profile.getUserCustomerMap ().Add (11, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (12);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (9);
		cus.setUserCustomerCash (500.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (1);
		profile.getUserCustomerMap ().Add (12, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (13);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (9);
		cus.setUserCustomerCash (500.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (2);
		cus.setUserCustomerUnlockId (1);
		profile.getUserCustomerMap ().Add (13, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (14);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (9);
		cus.setUserCustomerCash (500.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (1);
		profile.getUserCustomerMap ().Add (14, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (15);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (9);
		cus.setUserCustomerCash (500.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (2);
		cus.setUserCustomerUnlockId (1);
		profile.getUserCustomerMap ().Add (15, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (16);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (15);
		cus.setUserCustomerCash (800.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (2);
		profile.getUserCustomerMap ().Add (16, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (17);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (15);
		cus.setUserCustomerCash (800.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (2);
		profile.getUserCustomerMap ().Add (17, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (18);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (15);
		cus.setUserCustomerCash (800.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (2);
		cus.setUserCustomerUnlockId (2);
		profile.getUserCustomerMap ().Add (18, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (19);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (15);
		cus.setUserCustomerCash (800.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (2);
		profile.getUserCustomerMap ().Add (19, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (20);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (15);
		cus.setUserCustomerCash (800.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (2);
		profile.getUserCustomerMap ().Add (20, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (21);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (20);
		cus.setUserCustomerCash (1000.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (3);
		profile.getUserCustomerMap ().Add (21, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (22);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (19);
		cus.setUserCustomerCash (1000.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (2);
		cus.setUserCustomerUnlockId (3);
		profile.getUserCustomerMap ().Add (22, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (23);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (20);
		cus.setUserCustomerCash (1000.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (3);
		profile.getUserCustomerMap ().Add (23, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (24);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (19);
		cus.setUserCustomerCash (1000.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (2);
		cus.setUserCustomerUnlockId (3);
		profile.getUserCustomerMap ().Add (24, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (25);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (23);
		cus.setUserCustomerCash (2000.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (4);
		profile.getUserCustomerMap ().Add (25, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (26);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (23);
		cus.setUserCustomerCash (2000.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (4);
		profile.getUserCustomerMap ().Add (26, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (27);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (23);
		cus.setUserCustomerCash (2000.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (2);
		cus.setUserCustomerUnlockId (4);
		profile.getUserCustomerMap ().Add (27, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (28);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (23);
		cus.setUserCustomerCash (2000.0);
		cus.setUserCustomerGender (1);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (4);
		profile.getUserCustomerMap ().Add (28, cus);
		cus = new UserCustomer ();
		cus.setUserCustomerId (29);
		cus.setUserCustomerLevel (1);
		cus.setUserCustomerType (23);
		cus.setUserCustomerCash (2000.0);
		cus.setUserCustomerGender (2);
		cus.setUserCustomerPicture (1);
		cus.setUserCustomerUnlockId (4);
		// Key 29 is the last one. A new customer should take key 30 so that the keys stay
		// contiguous for the loop in RandomAvailableCustomer.
		profile.getUserCustomerMap ().Add (29, cus);
	}

	/// <summary>
	/// Builds a list of the keys of qualifying customers and then returns the customer under one of
	/// those keys, chosen uniformly at random.
	/// </summary>
	public static  UserCustomer RandomAvailableCustomer()
	{
		UserProfile profile = StaticHelper.GetUserProfile ();
		List<int> availableIndexList = new List < int > ();

		// Walks the keys from 1 up to the entry count and indexes the map by each one. This works
		// only while the keys are exactly 1 to Count; a gap would lead to a lookup of a key that
		// does not exist.
		for (int i = 1; i <= profile.getUserCustomerMap().Count; i++) {
			// An entry qualifies if its level is at least 1 or its unlock id is 0. Every seeded
			// entry has level 1, so with the seeded data all 29 keys qualify whatever their unlock
			// id.
			if (profile.getUserCustomerMap()[i].getUserCustomerLevel() >= 1 || profile.getUserCustomerMap()[i].getUserCustomerUnlockId() == 0) {
				availableIndexList.Add(i);
			}
		}
		// With integer arguments, Unity's Random.Range excludes the maximum, so it returns a
		// position from 0 to Count minus 1 in the list. For example, with 29 keys a roll of 4
		// selects availableIndexList[4], which is key 5. If nothing qualifies, Range(0, 0) returns
		// 0 and indexing the empty list throws ArgumentOutOfRangeException.
		int rand = availableIndexList [(int)UnityEngine.Random.Range (0, availableIndexList.Count)];
		// The chosen value is a key, not a list position, so it is passed back into the map to
		// fetch the customer.
		return profile.getUserCustomerMap () [rand];
	}
}
