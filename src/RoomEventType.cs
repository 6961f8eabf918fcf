/// <summary>
/// Kind of a shop room, compared with the room's saved event type (1 to 21 in ShopRoomDatabase).
/// FormulaUtils.CheckIfMatchRoom tests the kinds in this order and tests 19, which has no name,
/// between Museum and PopStar.
/// </summary>
public enum RoomEventType {
	Restaurant = 1,
	Art = 2,
	IT = 3,
	Banking = 4,
	City = 5,
	Theatre = 6,
	Tvshow = 7,
	Touristcity = 8,
	Socialmedia = 9,
	Stadium = 10,
	Worldbank = 11,
	Lab = 12,
	Building = 13,
	Customerservice = 14,
	Karaoke = 15,
	Pastbakery = 16,
	Advertisement = 17,
	Museum = 18,
	PopStar = 20,
	Loveholic = 21,
	Stockmarket = 22
}
