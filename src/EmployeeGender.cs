/// <summary>
/// Picks the boy or girl name list in EmployeeNameDataBase.
/// </summary>
public enum EmployeeGender {
	Boy,
	Girl
}
