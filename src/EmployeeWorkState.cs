/// <summary>
/// Trip states of an employee's saved working state: 4 on the trip, 5 coming back, 6 holding the
/// finds, as TrippingPageObject writes them.
/// </summary>
public enum EmployeeWorkState {
	GoingTrip = 4,
	BackingHome = 5,
	WaitForTripCollect = 6
}
