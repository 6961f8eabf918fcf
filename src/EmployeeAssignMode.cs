/// <summary>
/// What the swap-staff page is choosing an employee for. SwapStaffCompare takes the mode as an int
/// and treats 1 as room mode, so Room is 1.
/// </summary>
public enum EmployeeAssignMode {
	Room = 1,
	MapHouse,
	Trip,
	SubMission,
	Truck,
	Logistics,
	CEOHead
}
