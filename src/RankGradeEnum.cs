/// <summary>
/// Grade from E- (0) up to S+ (17), cast from the ranks FormulaUtils computes. Each letter takes
/// three steps (minus, plain, plus), which GameText.GetMonthlyComment relies on when it divides by 3.
/// </summary>
public enum RankGradeEnum {
	E_M = 0,
	E = 1,
	E_P = 2,
	D_M = 3,
	D = 4,
	D_P = 5,
	C_M = 6,
	C = 7,
	C_P = 8,
	B_M = 9,
	B = 10,
	B_P = 11,
	A_M = 12,
	A = 13,
	A_P = 14,
	S_M = 15,
	S = 16,
	S_P = 17
}
