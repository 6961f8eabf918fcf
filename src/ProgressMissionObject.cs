/*
 * One mission row. It holds the player's mission, whose goal is what is still left, and compares
 * it with the table entry, whose goal is the full target. CheckFinish switches the row between a
 * progress bar and a collect button. GetPrize, only once finished, marks the mission collected
 * with type 0, emits the table entry's rewards and has ProgressMissionManager rebuild every row.
 */
using UnityEngine;
using UnityEngine.UI;

using DataObject;

using CodeStage.AntiCheat.ObscuredTypes;

public class ProgressMissionObject : MonoBehaviour {
	public Button GetButton;
	public Image prizeImage;
	public Text MissionDescText;
	public Text rewardXpText;
	public Text rewardCoinOrDiamondText;
	public Text MissionGoalText;
	public GameObject progressPart;
	public ParticleSystem collectEffect;
	public RectTransform progressBar;

	/// <summary>
	/// The object from the user mission map, so the type change in GetPrize is what makes Setup
	/// skip it.
	/// </summary>
	private UserProgressMission cacheProgressMission;
	private bool isFinished = false;

	public void Setup(UserProgressMission _upm) {
		cacheProgressMission = _upm;
		UserProgressMission target = new UserProgressMission();
		target.copyFrom(ProgressMissionDatabase.getInstance().GetMissionMap()[cacheProgressMission.getUserMissionID()]);
		// The description is looked up in langMap by mission type, with <NUM> replaced by the
		// table's full goal; the prize texts come from the player's mission.
		MissionDescText.text = GameText.getInstance().langMap[cacheProgressMission.getUserMissionType()].Replace("<NUM>", target.getUserMissionGoal().ToString());
		rewardXpText.text = "x" + cacheProgressMission.getUserMissionPrizeExp();
		rewardCoinOrDiamondText.text = "x" + cacheProgressMission.getUserMissionPrizeAmount();
		// The prize type picks the currency sprite.
		prizeImage.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.CurrencySC).GetSprite((int)cacheProgressMission.getUserMissionPrizeType());
		CheckFinish();
	}

	public void GetGuide() {
	}

	public void GetPrize() {
		if(isFinished == true) {
			collectEffect.Play();
			// Type 0 marks the mission collected, and ProgressMissionManager.Setup skips it.
			cacheProgressMission.setUserMissionType(0);
			UserProgressMission prize = new UserProgressMission();
			prize.copyFrom(ProgressMissionDatabase.getInstance().GetMissionMap()[cacheProgressMission.getUserMissionID()]);
			// The prize type picks the emitter: 1 coins, 2 diamonds, 3 Edmit_FdPoint_2D with the
			// button's RectTransform. Each also emits stars for the exp, while other types emit
			// nothing. Amounts come from the table entry.
			switch((int)prize.getUserMissionPrizeType())
			{
			case 1:
				IconEmitter.GetInstance().Edmit_Coin_2D(GetButton.gameObject, prize.getUserMissionPrizeAmount(), 5, 0.6f, 1f, false);
				IconEmitter.GetInstance().Edmit_Star_2D(GetButton.gameObject, prize.getUserMissionPrizeExp(), 3, 0.6f, 1f, false);
				break;
			case 2:
				IconEmitter.GetInstance().Edmit_Diamond_2D(GetButton.gameObject, prize.getUserMissionPrizeAmount(), 5, 0.6f, 1f, false);
				IconEmitter.GetInstance().Edmit_Star_2D(GetButton.gameObject, prize.getUserMissionPrizeExp(), 3, 0.6f, 1f, false);
				break;
			case 3:
				IconEmitter.GetInstance().Edmit_FdPoint_2D(GetButton.GetComponent<RectTransform>(), prize.getUserMissionPrizeAmount(), 5, 0.6f, 1f, false);
				IconEmitter.GetInstance().Edmit_Star_2D(GetButton.gameObject, prize.getUserMissionPrizeExp(), 3, 0.6f, 1f, false);
				break;
			}

			// This destroys this row along with the others; Unity destroys it only at the end of
			// the frame, so the sound line still runs.
			ProgressMissionManager.GetInstnace().Setup();
			SoundFXManager.GetInstance().PlayCollectItemOrMenu();

			UserProfile up = StaticHelper.GetUserProfile();
			if(up.getUserIntroStep() == WorldStarterScript.Step0001_AfterConfirmCharAndSaveName) {
			}
		}
	}

	public bool CheckFinish() {
		// A remaining goal of 0 or below counts as finished.
		if(cacheProgressMission.getUserMissionGoal() <= 0) {
			GetButton.gameObject.SetActive(true);
			MissionGoalText.gameObject.SetActive(false);
			progressPart.gameObject.SetActive(false);
			isFinished = true;
		}
		else {
			GetButton.gameObject.SetActive(false);
			MissionGoalText.gameObject.SetActive(true);
			progressPart.gameObject.SetActive(true);
			UserProgressMission prize = new UserProgressMission();
			prize.copyFrom(ProgressMissionDatabase.getInstance().GetMissionMap()[cacheProgressMission.getUserMissionID()]);
			// Rate is the share done. Full 50 with 20 left gives 0.6.
			float rate = (float)(((double)prize.getUserMissionGoal()-(double)cacheProgressMission.getUserMissionGoal())
				/ (double)prize.getUserMissionGoal());
			// Goals under 100 show counts, such as "30/50"; larger ones show a truncated percent,
			// so full 200 with 50 left shows "75%".
			if(prize.getUserMissionGoal() < 100) {
				MissionGoalText.text = "" + ((double)prize.getUserMissionGoal() - (double)cacheProgressMission.getUserMissionGoal()) + "/" + prize.getUserMissionGoal();
			}
			else {
				MissionGoalText.text = "" + (int)(rate * 100) + "%";
			}
			// The bar's x scale follows the rate over 0.2s.
			LeanTween.scaleX(progressBar.gameObject, rate, 0.2f);
			isFinished = false;
		}
		return isFinished;
	}
}
