/// <summary>
/// The first four double as IconEmitter's target indices (0 star, 1 coin, 2 gem, 3 friend point);
/// the last two only tag listener updates.
/// </summary>
public enum ResourceType {
	Star = 0,
	Coins = 1,
	Gems = 2,
	FriendPt = 3,
	InventoryAmount,
	VisitorAmount
}
