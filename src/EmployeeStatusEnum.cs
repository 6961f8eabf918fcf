/// <summary>
/// Saved employee status: the floor loop writes -1 when the stock runs out (resting) and 0 when it
/// is refilled; any value from 0 up counts as working.
/// </summary>
public enum EmployeeStatusEnum {
	Rest = -1,
	Active = 0
}
