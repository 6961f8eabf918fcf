/*
 * Shows one resource total in a UI or TextMeshPro label. It subscribes to GameStartUpManager at
 * Start, and on each update for its own ResourceType it formats the value into whichever text
 * fields are assigned and can refresh a main counter manager.
 */
using UnityEngine;
using AssemblyCSharp;
using UnityEngine.UI;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class ResourcLabel : MonoBehaviour,IResourceListener {

	public enum special{
		none,
		MainCoinManger,
		MainDiamondManager,
		MainFriendPtManager
	}

	public ResourceType thisLabelType;
	public Text labelText;
	public TextMeshProUGUI labelText_Pro;


	/// <summary>
	/// new special() is the enum's zero value, none, so by default no manager is refreshed.
	/// </summary>
	public special mode = new special ();



	// Use this for initialization
	void Start () {
		GameStartUpManager.GetInstance().SubscribeResourceUpdate(this);
	}

	public void UpdateResourcesLabel(ResourceType toUpdateType, ObscuredDouble updateCoins){
		// Updates for other resource types are ignored.
		if (toUpdateType == thisLabelType) {
			if (labelText != null) {
				labelText.text = FormatUtils.FormatSkillPower((double)updateCoins);
			}
			if (labelText_Pro != null) {
				labelText_Pro.text = FormatUtils.FormatSkillPower((double)updateCoins);
			}
			if (mode == special.MainCoinManger) {
				AssemblyCSharp.MainCoinManager.GetInstance().UpdatCoin();
			} else if (mode == special.MainDiamondManager) {
				AssemblyCSharp.MainDiamondManager.GetInstance().UpdateDiamond();
			} else if (mode == special.MainFriendPtManager) {
				AssemblyCSharp.MainFriendPtManager.GetInstance().UpdateFriendPt();
			}
		}
	}
}
