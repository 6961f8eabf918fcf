/// <summary>
/// Task of a progress mission, stored as the mission type.
/// </summary>
public enum MissionTaskType {
	TOTAL_CASHFLOW,
	UNLOCK_INDUSTRY,
	SOLO_START_BUSINESS,
	SOLO_UNLOCK_INDUSTRY,
	SOLO_TOTAL_CASHFLOW
}
