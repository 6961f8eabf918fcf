/// <summary>
/// The same saved trip destination as WhiteHouseTripType: 0 employee trip, 1 sales trip.
/// </summary>
public enum UserTrippingDestination {
	EMPLOYEE_TRIP = 0,
	SALES_TRIP = 1
}
