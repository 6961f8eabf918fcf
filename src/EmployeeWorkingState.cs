/// <summary>
/// Selling states of an employee's saved working state, the same numbers the floor scripts write
/// raw: 0 out of stock, 1 restocking, 2 selling, 3 restock done and waiting to sell.
/// </summary>
public enum EmployeeWorkingState {
	NO_STOCK = 0,
	PREPARING = 1,
	SELLING = 2,
	PREPARE_FINISHED = 3
}
