/*
 * Gives other code one scene-wide place to get a SpriteChooser by SpriteChooserID. Awake stores
 * the instance in a static field that GetInstance returns. getSC maps each listed ID to one public
 * field through small private getters. Any ID with no case gets starSC. Nothing is cached or
 * checked, so each call returns whatever the field holds at that moment.
 */
using UnityEngine;

public class SpriteChooserHelper : MonoBehaviour {


    /// <summary>
    /// Set in Awake; GetInstance returns null before any instance wakes and the latest woken
    /// instance after that.
    /// </summary>
    private static SpriteChooserHelper instance;
    /// <summary>
    /// Public fields, so each can be assigned in the Unity Inspector; getSC returns them as they
    /// stand, null if left unassigned.
    /// </summary>
    public SpriteChooser starSC;
    public SpriteChooser currencySC;
    public SpriteChooser achieveIconSC;
    public SpriteChooser projectItemSC;
    public SpriteChooser gradeSC;
    public SpriteChooser AbilityIconSC;
    public SpriteChooser characterStandSC;
    public SpriteChooser minionStandSC;
    public SpriteChooser industryIconSC;
    public SpriteChooser roomSignSC;
    public SpriteChooser inventorySC;
    public SpriteChooser emotionSC;
    public SpriteChooser accessoySC;
    public SpriteChooser vehicleSC;
    public SpriteChooser skillIconSC;
    public SpriteChooser npcTowerSC;
    public SpriteChooser guideMissionSC;
    public SpriteChooser guideSubMissionSC;
    public SpriteChooser ConstructionToolsIcon;
    public SpriteChooser MapHouseIconSC;
    public SpriteChooser MapHouseIcon2SC;
    public SpriteChooser MapHouseIcon3SC;
    #region 单例
    public static SpriteChooserHelper GetInstance()
    {
        return instance;
    }
    #endregion
    #region 脚本生命周期内
    void Awake()
    {
        instance = this;
    }
	#endregion

    /// <summary>
    /// Each listed ID reaches its field through a one-line getter. For example, VehicleIconSC goes
    /// through getVehcileSC to vehicleSC, and minionStand goes to minionStandSC.
    /// </summary>
    public SpriteChooser getSC(SpriteChooserID toPickID)
    {
        switch (toPickID)
        {
            case SpriteChooserID.StarSC:
                return getStarSC();
            case SpriteChooserID.CurrencySC:
                return getCurrencySC();
            case SpriteChooserID.AchieveIconSC:
                return getAchieveIconSC();
            case SpriteChooserID.ProjectItemSC:
                return getProjectItemSC();
            case SpriteChooserID.GradeSC:
                return getGradeSC();
            case SpriteChooserID.AbilityIconSC:
                return getAbilityIconSC();
            case SpriteChooserID.characterStandSC:
                return getCharacterStandSC();
            case SpriteChooserID.IndustryIconSC:
                return getIndustryIconSC();
            case SpriteChooserID.roomSignSC:
                return getRoomSignSC();
            case SpriteChooserID.InventorySC:
                return getInventorySC();
            case SpriteChooserID.AccessoryIconSC:
                return getAccessorySC();
            case SpriteChooserID.VehicleIconSC:
                return getVehcileSC();
            case SpriteChooserID.SkillIconSC:
                return getSkillIconSC();
            case SpriteChooserID.NpcTowerIconSC:
                return getNpcTowerSC();
            case SpriteChooserID.GuideMissionSC:
                return getGuideMissionSC();
            case SpriteChooserID.GuideSubMissionSC:
                return getGuideSubMissionSC();
            case SpriteChooserID.ConstructionTools:
                return getConstructionToolsSc();
            case SpriteChooserID.MapHouseIcon:
                return getMapHouseIconSc();
            case SpriteChooserID.MapHouseIcon2:
                return getMapHouseIcon2Sc();
            case SpriteChooserID.MapHouseIcon3:
                return getMapHouseIcon3Sc();
            case SpriteChooserID.minionStand:
                return getMinionStand();
            // An ID with no case returns starSC instead of throwing or returning null.
            default:
                return starSC;

        }
    }

    /// <summary>
    /// Each private getter below returns its field unchanged, and getSC is the only caller in this
    /// class.
    /// </summary>
    private SpriteChooser getStarSC()
    {
        return starSC;
    }

    private SpriteChooser getCurrencySC()
    {
        return currencySC;
    }

    private SpriteChooser getAchieveIconSC()
    {
        return achieveIconSC;
    }

    private SpriteChooser getProjectItemSC()
    {
        return projectItemSC;
    }

    private SpriteChooser getGradeSC()
    {
        return gradeSC;
    }

    private SpriteChooser getAbilityIconSC()
    {
        return AbilityIconSC;
    }

    private SpriteChooser getCharacterStandSC()
    {
        return characterStandSC;
    }

    private SpriteChooser getIndustryIconSC()
    {
        return industryIconSC;
    }

    private SpriteChooser getRoomSignSC()
    {
        return roomSignSC;
    }

    private SpriteChooser getInventorySC()
    {
        return inventorySC;
    }

    private SpriteChooser getAccessorySC()
    {
        return accessoySC;
    }

    private SpriteChooser getVehcileSC()
    {
        return vehicleSC;
    }

    private SpriteChooser getSkillIconSC()
    {
        return skillIconSC;
    }


    private SpriteChooser getNpcTowerSC()
    {
        return npcTowerSC;
    }

    private SpriteChooser getGuideMissionSC()
    {
        return guideMissionSC;
    }

    private SpriteChooser getGuideSubMissionSC()
    {
        return guideSubMissionSC;
    }

    /// <summary>
    /// ConstructionTools maps to ConstructionToolsIcon, the one field without the SC suffix.
    /// </summary>
    private SpriteChooser getConstructionToolsSc()
    {
        return ConstructionToolsIcon;
    }

    private SpriteChooser getMapHouseIconSc()
    {
        return MapHouseIconSC;
    }

    private SpriteChooser getMapHouseIcon2Sc()
    {
        return MapHouseIcon2SC;
    }

    private SpriteChooser getMapHouseIcon3Sc()
    {
        return MapHouseIcon3SC;
    }

    /// <summary>
    /// Reached through the minionStand ID, the last case in getSC.
    /// </summary>
    private SpriteChooser getMinionStand()
    {
        return minionStandSC;
    }
}
