/// <summary>
/// Slot keys of a room's employee map; the serving employee sits under key 1.
/// </summary>
public enum EmployeeTypeEnum {
	Service_Boy = 1
}
