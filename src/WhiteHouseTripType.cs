/// <summary>
/// A trip's saved destination: 0 sends employees, 1 is a sales trip (SmallUIScript writes the same
/// 0 and 1).
/// </summary>
public enum WhiteHouseTripType {
	CHAR = 0,
	SALE = 1
}
