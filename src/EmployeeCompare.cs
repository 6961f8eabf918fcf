/// <summary>
/// Sort order of the staff lists. The sort button steps through the five values with (n + 1) % 5,
/// and text 100313 + n names each one, so they must run 0 to 4.
/// </summary>
public enum EmployeeCompare {
	Overall = 0,
	Fame = 1,
	Charisma = 2,
	Profit = 3,
	Speed = 4
}
