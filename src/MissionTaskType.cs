/// <summary>
/// Task of a progress mission, stored as the mission type; type 0 marks a collected mission
/// (ProgressMissionObject.GetPrize), so the tasks count from 1.
/// </summary>
public enum MissionTaskType {
	TOTAL_CASHFLOW = 1,
	UNLOCK_INDUSTRY,
	SOLO_START_BUSINESS,
	SOLO_UNLOCK_INDUSTRY,
	SOLO_TOTAL_CASHFLOW
}
