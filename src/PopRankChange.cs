/*
 * Animated popup shown when the player passes the next opponent in the rich ranking.
 * CheckRankChange decides whether a pass happened, lowers the stored rank and calls the popup.
 * Start plays a chained tween intro that brings in the panel, the NPC box and the player box,
 * counts up both values, swaps the boxes and rewrites the rank labels. animationStep is shared
 * between the tween callbacks and OnClickScreen, so taps skip the intro, start the reward sequence
 * or close the popup, depending on the stage.
 */
using System.Resources;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopRankChange : MonoBehaviour {

  public RectTransform blackground;
  public RectTransform moveable;
  public RectTransform crown;
  public RectTransform title1;
  public RectTransform title2;
  public RectTransform reward;

  public RectTransform NPCBox;
  public RectTransform PlayerBox;

  public RectTransform shareButton;
  public RectTransform rewardBanner;

  public ParticleSystem rankBurst1;
  public ParticleSystem rankBurst2;
  public ParticleSystem rewardBurst1;
  public ParticleSystem rewardBurst2;

  public ImageUITextLinker2D linker;

  /// <summary>
  /// 1 means the intro is running, 2 means it is done, 3 means the reward is playing and taps are
  /// ignored, 4 means the reward is shown, and 5 means the popup is closing.
  /// </summary>
  int animationStep = 1;

  void Start()
  {
    Opening ();
  }

  public void Opening()
  {
    // The tweens here start right away and their callbacks run later, so DataInput at the end of
    // this method fills the labels before any box moves in.
    LeanTween.alpha (blackground, 0.6f, 0.5f)
      .setFrom (0f);

    // Each following step is nested in the previous tween's completion callback, which makes the
    // whole intro one sequence.
    LeanTween.move (moveable, new Vector2(0f, -91.5f), 0.6f)
      .setFrom (new Vector2(0f, 2000f))
      .setOnComplete (() => {
        LeanTween.scale(title2, Vector3.one, 0.5f).setEase(LeanTweenType.punch);
        LeanTween.move(NPCBox, new Vector2(0f, 416), 0.5f)
          .setFrom (new Vector2(-1500f, 416f))
          .setDelay(0.3f);
        LeanTween.move(PlayerBox, new Vector2(0f, 176f), 0.5f)
          .setFrom (new Vector2(1500f, 176f))
          .setDelay(0.3f)
          .setOnComplete(() => {

          DataObject.UserProfile profile = StaticHelper.GetUserProfile ();
          Text NPC_cash = linker.TextItems [3];
          Text NPC_NW = linker.TextItems [4];

          // Counts the NPC label up from zero to the opponent's cash at the current rank, and
          // counts the player label up to the player's net worth.
          NPC_cash.GetComponent<SelfTextCountingLabel> ().AssignValueFromZero (RichRankDatabase.getInstance ().GetOpponentCashValue (
            profile.getUserLeaderboardHighestRank ()));

          NPC_NW.GetComponent<SelfTextCountingLabel> ().AssignValueFromZero (FormulaUtils.CalculateTotalNetWorth_ChangeCashOnly ());

          // NPCBox drops from 416 to 158 while PlayerBox rises from 176 to 416, so the two boxes
          // trade places after a 1.2 s delay.
          LeanTween.move(NPCBox, new Vector2(0f, 158f), 0.3f)
            .setDelay(1.2f)
            .setOnStart(()=>{
              title1.gameObject.SetActive(true);
              LeanTween.scale(title1, Vector3.one, 0.5f).setFrom(new Vector3(3f, 3f, 3f));
            });
          LeanTween.move(PlayerBox, new Vector2(0f, 416f), 0.3f)
            .setDelay(1.2f)
            .setOnComplete(()=>{

              Text Player_rank = linker.TextItems [7];
              Text Player_label = linker.TextItems [8];

              // Exchanges the rank values that DataInput set, to match the swapped boxes. At rank
              // 49, item 8 goes from 50 to 49 and item 7 goes from 49 to 50.
              Player_label.text = profile.getUserLeaderboardHighestRank () + "<size=38>" + GameText.getInstance ().langMap [102003] + "</size>";
              Player_rank.text = ((int)profile.getUserLeaderboardHighestRank () + 1) + "<size=38>" + GameText.getInstance ().langMap [102003] + "</size>";

              LeanTween.scale(Player_label.rectTransform, Vector3.one, 0.8f)
                .setEase(LeanTweenType.punch)
                .setDelay(0.3f)
                .setOnStart(()=>{
                  rankBurst2.Play();
                });
              LeanTween.scale(Player_rank.rectTransform, Vector3.one, 0.8f)
                .setEase(LeanTweenType.punch);

              rankBurst1.Play();
              // Marks the intro as finished, so the next tap starts the reward.
              animationStep = 2;
              shareButton.gameObject.SetActive(true);
          });

        });
      });

    DataInput ();
  }

  /// <summary>
  /// Shows the reward banner for 1.5 s and fades it out. It then fades the NPC box out while
  /// sliding it right, and brings in the reward panel. Only at the end of this sequence is
  /// animationStep set to 4.
  /// </summary>
  public void FadeOutNPCAndShowReward()
  {
    rewardBanner.gameObject.SetActive (true);

    LeanTween.alphaCanvas (rewardBanner.GetComponent<CanvasGroup> (), 1f, 0.3f)
      .setFrom(0f)
      .setOnComplete (() => {
        LeanTween.alphaCanvas (rewardBanner.GetComponent<CanvasGroup> (), 0f, 0.3f)
          .setDelay (1.5f)
          .setOnComplete (() => {
            LeanTween.alphaCanvas (NPCBox.GetComponent<CanvasGroup> (), 0f, 0.7f);
            LeanTween.move (NPCBox, new Vector2 (300f, 158f), 0.7f);

            reward.gameObject.SetActive (true);
            LeanTween.alphaCanvas (reward.GetComponent<CanvasGroup> (), 1f, 0.7f).setFrom (0f);
            LeanTween.move (reward, new Vector2 (0f, -10f), 0.7f)
              .setFrom (new Vector3 (-200f, -10f))
              .setOnComplete (()=>{

                animationStep = 4;

                ObscuredInt bcash = 0;
                ObscuredInt bdiamond = 0;

                // Reward tiers by rank: above 80 gives 5 and 3, above 60 gives 8 and 5, above 40
                // gives 10 and 8, above 20 gives 15 and 8, and rank 20 or better gives 20 and 10.
                // For example, rank 45 gives 10 cash and 8 diamonds.
                if(StaticHelper.GetUserProfile().getUserLeaderboardHighestRank() > 80)
                {
                  bcash = 5;
                  bdiamond = 3;
                }
                else if(StaticHelper.GetUserProfile().getUserLeaderboardHighestRank() > 60)
                {
                  bcash = 8;
                  bdiamond = 5;
                }
                else if(StaticHelper.GetUserProfile().getUserLeaderboardHighestRank() > 40)
                {
                  bcash = 10;
                  bdiamond = 8;
                }
                else if(StaticHelper.GetUserProfile().getUserLeaderboardHighestRank() > 20)
                {
                  bcash = 15;
                  bdiamond = 8;
                }
                else
                {
                  bcash = 20;
                  bdiamond = 10;
                }

                rewardBurst1.Play();
                rewardBurst2.Play();

                // The emitters fly as many icons as the reward amounts, diamonds from the right
                // and cash points from the left.
                IconEmitter.GetInstance().Edmit_Diamond_2D(BigUIScript.GetInstance().referenceEmitRight,
                  (int)bdiamond,3,0.4f,1f,false);
                IconEmitter.GetInstance().Edmit_FdPoint_2D(BigUIScript.GetInstance().referenceEmitLeft,
                  (int)bcash,3,0.4f,1f,false);

                // Items 5 and 6 are not set in DataInput; here they get the reward amounts.
                Text cashLabel = linker.TextItems [5];
                Text diamondLabel = linker.TextItems [6];

                cashLabel.text = "+" + bcash;
                diamondLabel.text = "+" + bdiamond;
              });
          });
      });

    // This tween starts at the same time as the banner fade-in. The later reward tween then moves
    // the same panel from -200 to (0, -10).
    LeanTween.move (reward, new Vector2 (-83f, 109f), 0.3f)
      .setFrom(new Vector3(-83f, 0f));
  }

  /// <summary>
  /// Fills the name, tower and rank labels and the two images from the profile at the current rank.
  /// Item 8 shows rank + 1 and item 7 shows the rank, before the intro swaps them.
  /// </summary>
  void DataInput()
  {
    Text profileName = linker.TextItems [0];
    Text profileDisplayName = linker.TextItems [1];
    Text profileTowerName = linker.TextItems [2];

    Text level_txt = linker.TextItems [5];
    Text diamond_txt = linker.TextItems [6];
    
    Text Player_rank = linker.TextItems [7];
    Text Player_label = linker.TextItems [8];

    DataObject.UserProfile profile = StaticHelper.GetUserProfile ();
    profileDisplayName.text = profile.getUserDisplayName ();
    profileTowerName.text = profile.getUserTowerName ();

    Player_label.text = ((int)profile.getUserLeaderboardHighestRank () + 1) + "<size=38>" + GameText.getInstance ().langMap [102003] + "</size>";
    Player_rank.text = profile.getUserLeaderboardHighestRank () + "<size=38>" + GameText.getInstance ().langMap [102003] + "</size>";

    profileName.text = GameText.getInstance().GetRichRankName(
      profile.getUserLeaderboardHighestRank());

    // Uses the first employee whose position ID is 1. If none is found, faceSprite stays 0 and the
    // face is left as it is.
    int faceSprite = 0;
    foreach (DataObject.UserEmployee employeeObject in
      profile.getUserEmployeeMap().Values) {
      if((int)employeeObject.getEmployeePositionID() == 1)
      {
        faceSprite = employeeObject.getEmployeeID ();
        break;
      }
    }
    if (faceSprite > 0)
      linker.ImageItem[0].GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().characterStandSC.item[faceSprite-1];

    // The industry index starts at 1 and sprites at 0, so index 1 uses sprite 0.
    int peerIndustryIndex = RichRankDatabase.getInstance().
      GetRichIndustry(profile.getUserLeaderboardHighestRank());
    linker.ImageItem[1].GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().industryIconSC.item[peerIndustryIndex-1];
  }

  public void OnClickExit()
  {

  }

  /// <summary>
  /// Does nothing if a rank popup is already showing or the rank is 1 or better. Otherwise, when
  /// net worth is above the cash of the opponent one place up, it lowers the rank by one and calls
  /// the popup. Example: at rank 50, net worth above the rank-49 cash gives rank 49.
  /// </summary>
  public static void CheckRankChange()
  {
    if (PopUpBoxScript.IsShowingRankChanger ())
      return;

    DataObject.UserProfile profile = StaticHelper.GetUserProfile ();
    // Rank 1 has no place above it to compare with, so the method stops here.
    if (profile.getUserLeaderboardHighestRank () <= 1)
      return;

    double nc = FormulaUtils.CalculateTotalNetWorth_ChangeCashOnly();
    if(nc > RichRankDatabase.getInstance().GetOpponentCashValue(
      profile.getUserLeaderboardHighestRank() - 1))
    {
      // Only one place is gained per call, even if net worth exceeds several opponents.
      profile.setUserLeaderboardHighestRank(profile.getUserLeaderboardHighestRank() - 1);
      PopUpBoxScript.CallRankChange();
    }
  }

  public void OnClickShare()
  {
  }

  public void OnClickScreen()
  {
    // A tap during the intro cancels the box tweens and their pending callbacks, snaps the boxes
    // to their final layout and moves to step 2.
    if (animationStep == 1) {
      animationStep = 2;
      title1.gameObject.SetActive(true);
      title2.gameObject.SetActive(true);
      LeanTween.scale(title1, Vector3.one, 0.5f).setFrom(new Vector3(3f, 3f, 3f));
      LeanTween.scale(title2, Vector3.one, 0.5f).setFrom(new Vector3(3f, 3f, 3f));

      LeanTween.cancel(moveable.gameObject);
      moveable.anchoredPosition = new Vector2(0f, -91.5f);
      LeanTween.cancel(NPCBox.gameObject);
      LeanTween.cancel(PlayerBox.gameObject);
      PlayerBox.anchoredPosition = new Vector2(0f, 416f);
      NPCBox.anchoredPosition    = new Vector2(0f, 158f);

      rankBurst1.Play();
      rankBurst2.Play();

      shareButton.gameObject.SetActive (true);
    } else if (animationStep == 2) {
      animationStep = 3;
      moveable.GetComponent<UIClickEffectII> ().PressEffect ();
      FadeOutNPCAndShowReward();
    } else if (animationStep == 4) {
      animationStep = 5;
      LeanTween.move (moveable, new Vector2 (0f, 2000f), 0.5f);
      LeanTween.alpha (blackground, 0f, 0.5f)
        .setOnComplete (()=>{
          PopUpBoxScript.KillChangeRank();
        });
    }

  }
}
