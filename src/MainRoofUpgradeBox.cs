/*
 * Shows a slide-up confirmation box for roof upgrade 1 or 2. Confirming adds 1 to that upgrade's
 * user setting value, and closing slides the box down and destroys it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class MainRoofUpgradeBox : MonoBehaviour
{

    #region inspector
    public Text DescritionText;
    public Text resource_1;
    public Text resource_2;
    public Text resource_3;

    public Image upgradeItemIcon;
    public Image resourceIcon_1;
    public Image resourceIcon_2;
    public Image resourceIcon_3;

    public SpriteChooser sc;
    public Transform Movable;
    #endregion

    private static MainRoofUpgradeBox Instance;
    private int cacheID;

    public static MainRoofUpgradeBox GetInstance()
    {
        return Instance;
    }

    void Awake()
    {
        Instance = this;
    }

    public void ShowUpgrade(int ID)
    {
        // Starts 2000 units below, then tweens up to 0.
        Movable.localPosition = new Vector3(0f, -2000, 0f);

        this.cacheID = ID;
        // IDs are 1-based and sprites 0-based; other IDs leave the description text unchanged.
        upgradeItemIcon.sprite = this.sc.GetSprite(ID-1);

        switch (ID)
        {
            case 1:
                DescritionText.text = GameText.getInstance().langMap[100114];
                break;
            case 2:
                DescritionText.text = GameText.getInstance().langMap[100115];
                break;
            default:
                break;
        }

        LeanTween.moveLocalY(Movable.gameObject, 0f, 0.6f).setEase(LeanTweenType.easeOutCubic);
    }

    public void ConfirmUpgrade()
    {
        switch (cacheID)
        {
            case 1:
                StaticHelper.addUserSettingMapValue(1702, 1);
                break;
            case 2:
                StaticHelper.addUserSettingMapValue(1704, 1);
                break;
            default:
                break;
        }
        this.ClosePage();
    }

    public void ClosePage()
    {
        // The box destroys its own GameObject once the slide-out finishes, so each box is used
        // once.
        LeanTween.moveLocalY(Movable.gameObject, -2000f, 0.6f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => { Destroy(this.gameObject); });
    }

}
