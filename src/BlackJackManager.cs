/*
 * Runs one blackjack round against an NPC dealer, staked in friend points. A bet deducts the stake
 * and deals player, dealer, player, and each card waits for its slide-in tween before its callback
 * starts the next step. The player then hits, stands or doubles within a 20-second countdown run
 * by Count1S. Standing or running out of time hands play to the dealer, who draws below 17.
 * EndGame compares the totals, animates the chips, and after set delays resets with NewBet. The
 * hand lists, the dealt-card list and the two running totals are shared by all these steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataObject;


public class BlackJackManager : MonoBehaviour {
	public CanvasGroup ShowObject; 

	public GameObject Bet_Part;
	public GameObject Action_Part;
	public GameObject NPC_Part;
	public GameObject Player_Part;
	public GameObject BetChip;
	public GameObject BetChip_Win;
	public GameObject DoubleButton;
	public GameObject Npc_Chat_Box;
	public GameObject NPC_Head;
	public SpriteChooser colorSC;
	public Text Count_Label;
	public Text Bet_Label;
	public Text FdPt_Label;
	public Text Npc_pt_Label;
	public Text Player_pt_Label;
	public Text Npc_Speeh_Label;

	/// <summary>
	/// Chip slots are indexed 0..4 by NewBet and Bet, so this array and chipOnTabel_Win each need
	/// at least five entries.
	/// </summary>
	public GameObject[] chipOnTabel;
	public GameObject[] resultText;
	public GameObject[] chipOnTabel_Win;


	public BlackJackCard Card_Clone;

	public Sprite[] characterSprites;
	public int[] characterIDArray;
	public Image NPCIcon;
	public Text nameTitle;

	int betAmount;

	int TimeCount;
	bool isBetting;
	bool isPlaying;
	int playerPoint;
	int npcPoint;

	/// <summary>
	/// Local Y positions of the dealer card row and the player card row.
	/// </summary>
	float npc_Card_Y = 520, player_Card_Y = -80;

	Vector3 BetChip_Ori_Pos;

	List<BlackJackCard> cardList_npc = new List<BlackJackCard>();
	List<BlackJackCard> cardList_player = new List<BlackJackCard>();
	/// <summary>
	/// Deck indices 0..51 dealt this round, so no card repeats within a round.
	/// </summary>
	List<int> cardDrawed = new List<int>();

	System.Random rand = new System.Random();

	/// <summary>
	/// Fades the panel in and picks a random NPC; its portrait and name share one index, so
	/// characterSprites needs at least as many entries as characterIDArray.
	/// </summary>
	public void Open(){
		LeanTween.alphaCanvas (ShowObject, 0, 0);
		ShowObject.gameObject.SetActive (true);
		LeanTween.alphaCanvas (ShowObject, 1, 0.7f);
		int rn = UnityEngine.Random.Range(0, characterIDArray.Length);
		NPCIcon.sprite = characterSprites [rn];
		NPCIcon.SetNativeSize ();
		nameTitle.text = GameText.getInstance ().GetEmployeeName (characterIDArray [rn]);
		NewBet ();

		SoundFXManager.GetInstance ().PlayPopBright();
	}
	public void Exit(){

		LeanTween.alphaCanvas (ShowObject, 0, 1.2f);

		ShowObject.gameObject.SetActive (false);

		SoundFXManager.GetInstance ().PlayPopExit ();
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Clears the hands, flags, labels and chips for a new bet, and refreshes the friend-point
	/// label from the profile.
	/// </summary>
	void NewBet(){
		//UI
		for (int i = 0; i < resultText.Length; i++) {
			resultText [i].SetActive (false);
		}
		cardList_npc.Clear ();
		cardList_npc = new List<BlackJackCard> ();
		cardList_player.Clear ();
		cardList_player = new List<BlackJackCard> ();
		cardDrawed.Clear ();
		cardDrawed = new List<int>();
		isBetting = false;
		isPlaying = false;
		Npc_Chat_Box.SetActive (false);
		Action_Part.SetActive (false);
		DoubleButton.SetActive (true);
		Bet_Part.SetActive (true);
		BetChip.SetActive (true);
		BetChip_Win.SetActive (false);

		for (int i = 0; i < 5; i++) {
			chipOnTabel [i].SetActive (false);
			chipOnTabel_Win [i].SetActive(false);
		}

		betAmount = 0;
		Npc_pt_Label.text = "-";
		Player_pt_Label.text = "-";
		Bet_Label.text = "$0";
		Count_Label.text = string.Empty;

		FdPt_Label.GetComponent<AssemblyCSharp.SelfTextCountingLabel>().AssignValue(StaticHelper.GetUserProfile().getUserFriendPts());
	}

	/// <summary>
	/// Each accepted bet deducts the stake and deals at once. The isPlaying check then rejects
	/// further bets while cards are in play.
	/// </summary>
	public void Bet(int _betAmount){
		if ((double)StaticHelper.GetUserProfile ().getUserFriendPts () < _betAmount) {
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100239]); //朋友點數不足！
			SoundFXManager.GetInstance().PlayCancelButton();
			return;
		}

		if (isPlaying) {
			return;
		}

		StaticHelper.addUserProfileValue_FriendPt (-1 * _betAmount);

		betAmount+=_betAmount;
		// Shows one chip per full 80 points staked, plus one, up to five. For example, a stake of
		// 100 gives 100/80 = 1, so slots 0 and 1 show.
		for (int i = 0; i<= Mathf.Min((betAmount/80),4); i++) {
			chipOnTabel [i].SetActive (true);
			chipOnTabel_Win [i].SetActive(true);
		}
		Bet_Label.text = "$"+betAmount;

		FdPt_Label.GetComponent<AssemblyCSharp.SelfTextCountingLabel>().AssignValue(StaticHelper.GetUserProfile().getUserFriendPts());

		StartGame();

		SoundFXManager.GetInstance().PlayChipSound();
	}

	/// <summary>
	/// The countdown stops while the card animates. It restarts at 20 only if the new total is
	/// below 21, because HitNewCard runs the callback only in that case.
	/// </summary>
	public void Hit(){
		CancelInvoke ("Count1S");
		Count_Label.text = string.Empty;

		DoubleButton.SetActive (false);

		TimeCount = 20;
		HitNewCard (true, () =>{
			InvokeRepeating("Count1S",1f, 1f);
		});
	}

	public void Stand(){
		CancelInvoke ("Count1S");
		Count_Label.text = string.Empty;

		PlayerEndAction ();
		SoundFXManager.GetInstance().PlayPopUpCute();
	}

	/// <summary>
	/// The player needs spare points at least equal to the current stake. Exactly one card is
	/// drawn, and then the turn ends.
	/// </summary>
	public void Double(){
		if ((double)StaticHelper.GetUserProfile ().getUserFriendPts () < betAmount) {
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100239]); //朋友點數不足！
			SoundFXManager.GetInstance().PlayCancelButton();
			return;
		}

		CancelInvoke ("Count1S");
		Count_Label.text = string.Empty;
		DoubleButton.SetActive (false);
		Action_Part.SetActive (false);

		// Doubling takes the same stake again from friend points before the stake is doubled.
		StaticHelper.addUserProfileValue_FriendPt (-1 * betAmount);
		betAmount = betAmount * 2;
		Bet_Label.text = "$" + betAmount;
		FdPt_Label.GetComponent<AssemblyCSharp.SelfTextCountingLabel>().AssignValue(StaticHelper.GetUserProfile().getUserFriendPts());

		HitNewCard (true, () =>{
			PlayerEndAction();
		});

		SoundFXManager.GetInstance().PlayChipSound();
	}

	void HitNewCard(bool isPlayer, System.Action nextAction){

		// A deck index maps to rank index/4 + 1 (1..13) and suit index%4. For example, 45 gives
		// rank 12 (Q) in suit 1 (red).
		int ranNum = rand.Next (0, 52);
		SoundFXManager.GetInstance().PlayFlipCard();

		while (cardDrawed.Contains(ranNum)) {
			ranNum = rand.Next(0,52);
		}

		cardDrawed.Add (ranNum);
		BlackJackCard temp = Instantiate (Card_Clone) ;
		temp.gameObject.SetActive (true);
		temp.Setup(ranNum/4+1,colorSC.GetSprite(ranNum%4),ranNum%4);

		if (isPlayer) {
			temp.transform.SetParent(Player_Part.gameObject.transform );
			// A card spawns 600 units right of its slot and slides to x = -95 + 190 × its position
			// in the hand, so the third card lands at 285.
			temp.transform.localPosition = new Vector3(-95+ 190*cardList_player.Count + 600 , player_Card_Y, 0);
			temp.transform.localScale = Vector3.one;

			cardList_player.Add(temp);

			LeanTween.moveLocalX(temp.gameObject, -95+ 190*(cardList_player.Count-1) ,0.5f).setOnComplete(
				() => {

					temp.ShowCard();
					// Each ace first counts as 11 (its 1 plus 10) and drops back to 1 once the
					// running total passes 21. For example, A, 9, 5 gives 11, then 20, then 25,
					// which becomes 15.
					int tempPoint = 0,countA = 0;
					for(int i = 0 ; i < cardList_player.Count ; i++){
						BlackJackCard bjc = cardList_player[i];
						if( bjc.GetPoint() == 1 ){
							countA ++;
							tempPoint += 10;
						}
						tempPoint += Mathf.Min (bjc.GetPoint(),10) ;
						if(tempPoint > 21 && countA > 0){
							countA -- ;
							tempPoint -= 10;
						}
					}
					playerPoint = tempPoint;
					Player_pt_Label.text = string.Empty + playerPoint;
					LeanTween.delayedCall ( 0.15f ,
					                       () => {
						// Below 21 the turn continues with nextAction, 21 ends the turn, and over
						// 21 is a bust that skips the dealer. This also applies during StartGame's
						// deal, so a two-card 21 never shows the action buttons.
						if ( playerPoint < 21 ){
							SetNpcSpeeh(101000 + UnityEngine.Random.Range (0, 9));
							nextAction();
						}else if(playerPoint == 21){
							PlayerEndAction();
						}else{
							PlayerEndAction_Lose();
						}
					});
				}
			);

		}else if (!isPlayer) {
			temp.transform.SetParent(NPC_Part.gameObject.transform );
			temp.transform.localPosition = new Vector3(-95+ 190*cardList_npc.Count + 600, npc_Card_Y, 0);
			temp.transform.localScale = Vector3.one;
			
			cardList_npc.Add(temp);

			LeanTween.moveLocalX(temp.gameObject, -95+ 190*(cardList_npc.Count-1) ,0.5f).setOnComplete(
				() => {
					// The dealer total uses the same ace rule. nextAction always runs after 0.5 s,
					// and DrawForNPC decides whether to stop.
					temp.GetComponent<BlackJackCard>().ShowCard();
					int tempPoint = 0,countA = 0;
					for(int i = 0 ; i < cardList_npc.Count ; i++){
						BlackJackCard bjc = cardList_npc[i];
						if( bjc.GetPoint() == 1 ){
							countA ++;
							tempPoint += 10;
						}
						tempPoint += Mathf.Min (bjc.GetPoint(),10) ;
						if(tempPoint > 21 && countA > 0){
							countA -- ;
							tempPoint -= 10;
						}
					}
					npcPoint = tempPoint;
					Npc_pt_Label.text = string.Empty + npcPoint;

					LeanTween.delayedCall ( 0.5f ,
					                       () => {
						nextAction();
					});
				}
			);
		}
	}

	void PlayerEndAction(){
		// A two-card 21 while the dealer holds one card ends the round at once. EndGame scores it
		// as a win, because one dealer card totals at most 11.
		if (playerPoint == 21 && cardList_npc.Count == 1 && cardList_player.Count == 2) {
			EndGame();
		} else {
			isPlaying = false;

			Action_Part.SetActive (false);
			
			DrawForNPC ();
		}
	}
	void PlayerEndAction_Lose(){
		Action_Part.SetActive (false);
		EndGame ();
	}

	void DrawForNPC(){

		// The dealer draws while below 17 and re-checks after each card's animation; at 17 or more
		// the round ends.
		if (npcPoint < 17) {
			HitNewCard(false, () =>{
				DrawForNPC();
			});
		} else {
			EndGame();
		}
	}

	/// <summary>
	/// Each deal's callback starts the next one, and only after the third card do the action
	/// buttons and the 20-second countdown appear.
	/// </summary>
	void StartGame(){
		isPlaying = true;
		isBetting = false;
		Bet_Part.SetActive (false);

		HitNewCard (true, () =>{
			HitNewCard (false, () =>{
				HitNewCard (true, () =>{
					Action_Part.SetActive (true);
					TimeCount = 20;
					InvokeRepeating ("Count1S", 1f, 1f);
				});
			});
		});
	}

	/// <summary>
	/// The result and payout start immediately, while the cards slide off and are destroyed after
	/// 2.4 s.
	/// </summary>
	void EndGame(){

		CancelInvoke ("Count1S");
		Action_Part.SetActive (false);

		LeanTween.delayedCall (  2.4f ,
		                       () => {

			foreach(BlackJackCard bjc in cardList_player ){
				LeanTween.moveLocalX(bjc.gameObject,2000,0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(
					() =>{
						Destroy(bjc.gameObject);
					}
				);
			}
			
			foreach(BlackJackCard bjc in cardList_npc ){
				LeanTween.moveLocalX(bjc.gameObject,2000,0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(
					() =>{
						Destroy(bjc.gameObject);
					}
				);
			}
		});

		for (int i = 0; i < resultText.Length; i++) {
			resultText [i].SetActive (false);
		}

		// The order of these checks matters: a player bust loses even if the dealer also busts,
		// and equal totals draw before 21 is checked. After that, 21, a dealer bust or a higher
		// total wins.
		if (playerPoint > 21) {
			resultText [0].SetActive (true);
			End_Lose ();
		}else if (playerPoint == npcPoint) {
			resultText[1].SetActive (true);
			End_Draw();
		}else if (playerPoint == 21) {
			resultText[2].SetActive (true);
			End_Win ();
		}else if (npcPoint > 21){
			resultText[2].SetActive (true);
			End_Win();
		}else if (playerPoint > npcPoint) {
			resultText[2].SetActive (true);
			End_Win();
		}else if (playerPoint < npcPoint) {
			resultText [0].SetActive (true);
			End_Lose ();
		}
	}

	void End_Win(){
		BetChip_Win.SetActive (true);
		SetNpcSpeeh ( 101100 + UnityEngine.Random.Range (0, 6));
		//Player move chips
		LeanTween.moveLocalY(BetChip,-290,0.8f);
		LeanTween.moveLocalY(BetChip_Win,-290,0.8f).setOnComplete(

			() => {

				// Emits friend-point icons worth twice the stake toward the balance label and adds
				// the stake to user setting 1550.
				IconEmitter.GetInstance().Edmit_FdPoint_A_TO_B(BetChip_Win.GetComponent<RectTransform>(),FdPt_Label.GetComponent<RectTransform>(),betAmount*2 ,10,0.4f,1f,false);
				StaticHelper.addUserSettingMapValue( 1550 , betAmount );

				LeanTween.delayedCall (  2f ,
				                       () => {
					BetChip_Win.SetActive (false);
					BetChip.SetActive (false);
					LeanTween.moveLocalY(BetChip,0,0);
					LeanTween.moveLocalY(BetChip_Win,0,0);
					NewBet ();
				});
			}
		);

		SoundFXManager.GetInstance().PlayChipSound();
		SoundFXManager.GetInstance().PlaySuccessEvent();
	}
	void End_Draw(){
		SetNpcSpeeh ( 101300 + UnityEngine.Random.Range (0, 4));
		//Player move chips
		LeanTween.moveLocalY(BetChip,-290,0.8f).setOnComplete(
			() => {
				// A draw emits only the stake and adds nothing to setting 1550.
				IconEmitter.GetInstance().Edmit_FdPoint_A_TO_B(BetChip_Win.GetComponent<RectTransform>(),FdPt_Label.GetComponent<RectTransform>(),betAmount ,1,0.4f,1f,false);

				LeanTween.delayedCall (  2f ,
				                       () => {
					BetChip_Win.SetActive (false);
					BetChip.SetActive (false);
					LeanTween.moveLocalY(BetChip,0,0);
					LeanTween.moveLocalY(BetChip_Win,0,0);
					NewBet ();
				});
			}
		);
		SoundFXManager.GetInstance().PlayChipSound();
	}
	void End_Lose(){
		SetNpcSpeeh ( 101200 + UnityEngine.Random.Range (0, 6));
		//NPC move chips
		LeanTween.move(BetChip,NPC_Head.transform.position,0.8f).setOnComplete(
			
			() => {
				LeanTween.delayedCall (  2f ,
				                       () => {
					BetChip_Win.SetActive (false);
					BetChip.SetActive (false);
					LeanTween.moveLocal(BetChip, BetChip_Ori_Pos, 0);
					
					NewBet ();
				});
			}
		);

		SoundFXManager.GetInstance().PlayBadNewsNotice();
		SoundFXManager.GetInstance().PlayChipSound();
	}

	/// <summary>
	/// Runs once a second through InvokeRepeating. At zero it cancels itself and calls Stand if a
	/// hand is in play.
	/// </summary>
	void Count1S(){
		TimeCount--;
		if (TimeCount <= 0) {
			Count_Label.text = string.Empty;
			CancelInvoke("Count1S");
			TimeCount = 0;
			if (isBetting) {
				StartGame();
			}else if(isPlaying){
				Stand();
			}
		}else{
			Count_Label.text = string.Empty + TimeCount;
		}
	}

	/// <summary>
	/// Text indices follow the outcome: 1010xx during play, 1011xx for a win, 1012xx for a loss and
	/// 1013xx for a draw, each with a random offset.
	/// </summary>
	void SetNpcSpeeh(int textIndex){
		Npc_Chat_Box.SetActive (true);
		Npc_Speeh_Label.GetComponent<SpeechTyper>().TypeSpeech (GameText.getInstance ().langMap [textIndex], 0.6f, null);
		SoundFXManager.GetInstance ().PlaySpeechDialog ();
	}
}
