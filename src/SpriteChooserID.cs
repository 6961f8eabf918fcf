/// <summary>
/// Names one sprite set of SpriteChooserHelper; getSC maps each to its field. Only compared, never
/// cast, so the numbers carry no meaning.
/// </summary>
public enum SpriteChooserID {
	StarSC,
	CurrencySC,
	AchieveIconSC,
	ProjectItemSC,
	GradeSC,
	AbilityIconSC,
	characterStandSC,
	IndustryIconSC,
	roomSignSC,
	InventorySC,
	AccessoryIconSC,
	VehicleIconSC,
	SkillIconSC,
	NpcTowerIconSC,
	GuideMissionSC,
	GuideSubMissionSC,
	ConstructionTools,
	MapHouseIcon,
	MapHouseIcon2,
	MapHouseIcon3,
	minionStand
}
