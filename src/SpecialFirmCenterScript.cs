/*
 * Runs a one-prize reward popup. Setup resets the stage and rolls the prize. Opening slides the
 * panel in, and Opening2 opens the curtains, plays particles, types a line and then pops up three
 * buttons. Either reward button calls GetReward, which pays out once per Setup, by flying icons
 * for currency or by adding an item to the profile, and then closes the curtains; when they finish
 * closing, PopUpBoxScript removes the popup. Setup must run before Opening2, because PreSet saves
 * the curtain positions that CloseCurtabin returns to.
 */
using UnityEngine;
using DataObject;
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class SpecialFirmCenterScript : MonoBehaviour {

	public RectTransform Movable;
	public RectTransform Curtabin_L;
	public RectTransform Curtabin_R;

	public RectTransform Watch_button;
	public RectTransform ExitButton;
	public RectTransform ClosePageButton;
	public ImageTextLinker2D ITL;

	public ParticleSystem[] theParticle;
	public SpeechTyper typer;

	/// <summary>
	/// Roll result: ids 1 and 2 are currencies with a positive amount; any other id is an item id,
	/// with amount -999 as a marker.
	/// </summary>
	private ObscuredInt rewardId;
	private ObscuredInt rewardAmount;
	private bool rewardTaken;

	private Vector3 Ori_Pos_CL;
	private Vector3 Ori_Pos_CR;

	public GameObject flyExp_pf;
	public RectTransform flyPresent;
	/// <summary>
	/// Pool of flying icon clones, reused across FlyExpToNext calls.
	/// </summary>
	private List<RectTransform> flyExp = new List<RectTransform>();
	public void Setup(){
		PreSet ();
		RandAGift ();
		refreshCoin ();
	}

	public void Opening(){
		Movable.anchoredPosition = new Vector2 (0.0f,2000.0f);
		GetComponent<Canvas> ().worldCamera = BigUIScript.GetInstance ().UICamera;
		GetComponent<Canvas> ().overrideSorting = true;

		LeanTween.moveY (Movable, 0.0f, 0.4f).setEase (LeanTweenType.easeOutBack).setOnComplete (()=>{
			Opening2();
		});
	}

	public void Opening2(){
		LeanTween.moveX (Curtabin_L, 0.0f, 1.0f).setEase (LeanTweenType.linear);

		LeanTween.moveX (Curtabin_R, 0.0f, 1.0f).setEase (LeanTweenType.linear).setOnComplete (()=>{
			foreach (ParticleSystem ps in theParticle) {
				ps.Play();
			}

			typer.TypeSpeech(GameText.getInstance ().langMap [100247], 0.5f, () => {
				// The buttons were set to zero scale by PreSet, so they appear only once the
				// speech has finished typing.
				LeanTween.scale(Watch_button,new Vector3(1, 0.8f, 1),0.6f).setEase(LeanTweenType.easeOutBack);
				LeanTween.scale(ExitButton,new Vector3(1, 0.8f, 1),0.6f).setEase(LeanTweenType.easeOutBack);
				LeanTween.scale(ClosePageButton,new Vector3(1, 0.8f, 1),0.6f).setEase(LeanTweenType.easeOutBack);
			});


		});
	}

	public void CloseCurtabin(){
		// Both curtains wait 0.4 s and move for 1 s. Only the right curtain's completion calls
		// Exit, so the popup goes about 1.4 s after this call.
		LeanTween.moveX (Curtabin_L, Ori_Pos_CL.x, 1.0f).setEase (LeanTweenType.easeOutBack).setDelay(0.4f);
		
		LeanTween.moveX (Curtabin_R, Ori_Pos_CR.x, 1.0f).setEase (LeanTweenType.easeOutBack).setDelay (0.4f).setOnComplete (()=>
		{
			Exit();
		});;
	}

	public void Closing(){
		LeanTween.moveY (Movable, 2000.0f, 0.4f).setEase (LeanTweenType.easeOutBack).setOnComplete (() => {
			Destroy (this.gameObject);
		});
	}


	public void Exit(){
		PopUpBoxScript.KillSpecialFirmCenter ();	
	}

	private void PreSet(){
		Curtabin_L.gameObject.SetActive (true);
		Curtabin_R.gameObject.SetActive (true);

		// Saved before Opening2 slides the curtains to x 0; CloseCurtabin moves them back to these
		// x values.
		Ori_Pos_CL = Curtabin_L.anchoredPosition3D + new Vector3 (0, 0, 0);
		Ori_Pos_CR = Curtabin_R.anchoredPosition3D + new Vector3 (0, 0, 0);

		Watch_button.transform.localScale = Vector3.zero;
		ExitButton.transform.localScale = Vector3.zero;
		ClosePageButton.transform.localScale = Vector3.zero;

		typer.ClearText();
		rewardTaken = false;

		foreach (ParticleSystem ps in theParticle) {
			ps.Stop();
		}
	}

	private void dataInput(){

	}

	private void refreshCoin(){
		UserProfile userProfile = StaticHelper.GetUserProfile ();
		ITL.PutText (1, userProfile.getUserFriendPts().toDouble());
		ITL.PutText (2, userProfile.getUserDiamond().toDouble());
	}
	
	private void RandAGift(){
		// With int bounds the upper limit is excluded, giving 1 to 100. 1-20 (20%) gives id 1 x5,
		// 21-60 (40%) gives id 2 x30, and 61-100 (40%) gives a random ad item.
		int random = UnityEngine.Random.Range (1, 101);
		if (random <= 20) {
			rewardId = 1;
			rewardAmount = 5;
		} else if (random <= 60) {
			rewardId = 2;
			rewardAmount = 30;
		} else {
			rewardId = ItemDatabase.getInstance ().GetRandomItem_Ads ().getItemId ();
			rewardAmount = -999;
		}
		
		if (rewardAmount == -999) {
			ITL.PutText (0, string.Empty);
		} else {
			ITL.PutText (0, "x" + rewardAmount.ToString());
		}
		// Currency ids use sprite slots 0 and 1; item ids are offset by 1000 into the accessory
		// icon set.
		if(rewardId == 1 || rewardId == 2  ){
			ITL.ChangeSprite (0, rewardId - 1);
		}else{
			ITL.ChangeSprite (0, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.AccessoryIconSC).GetSprite(rewardId - 1000));
		}

	}
	
	private void GetReward(){
		// rewardTaken makes repeated presses of either button pay only once per Setup.
		if (rewardTaken) {
			return;
		}
		rewardTaken = true;
		if(rewardId == 1 || rewardId == 2 ){
			// Five icons fly; the route equals rewardId, which picks both the target and the
			// currency.
			FlyExpToNext(5, rewardId);
		} else {
			GameItem ge =  new GameItem();
			ge.copyFrom(ItemDatabase.getInstance().GetItemMap()[rewardId]);
			StaticHelper.GetUserProfile().getUserEmployeeItemMap().Add(ge.getItemId(), ge);
			ITL.PutText (0, GameText.getInstance ().langMap [100248]);
		}
		
		// The curtains start closing at once. With 5 icons the last one lands after 0.4 + 0.3 +
		// 0.4 = 1.1 s, before the 1.4 s curtain close ends.
		CloseCurtabin ();
	}
	
	public void FlyExpToNext(int number, int route){
		bool played = false;
		for (int i = 0; i < number; i++) {
			GameObject _go;
			// The pool grows only when it holds fewer clones than needed. The prefab is switched
			// on just for Instantiate so the clone starts active, then switched off again.
			if(flyExp.Count <= i){
				flyExp_pf.SetActive(true);
				_go = Instantiate(flyExp_pf);
				_go.transform.SetParent(flyPresent);
				_go.transform.localScale = Vector3.one;
				flyExp.Add(_go.GetComponent<RectTransform>());
				flyExp_pf.SetActive(false);
			} else{
				_go = flyExp[i].gameObject;
			}
			
			RectTransform _tran = ITL.ImageItem[0].GetComponent<RectTransform>();
			RectTransform targetObj = ITL.RectItem[0];
			switch(route){
			case 1:
				targetObj = ITL.RectItem[0];
				_go.GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(0);
				break;
			case 2:
				targetObj = ITL.RectItem[1];
				_go.GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(0);
				break;
			}
			
			// Parks the icon far off-screen until its staggered tween starts from the prize image.
			_go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 3000f, 0f);
			_go.SetActive(true);
			
			// Each icon moves to a random point within 50 units of the prize image, staggered 0.1
			// s per index, then flies to the target.
			Vector3 pos = _tran.anchoredPosition3D + new Vector3(UnityEngine.Random.Range(-50f,50f), UnityEngine.Random.Range(-50f,50f) , 0 );
			LeanTween.move(_go.GetComponent<RectTransform>(),pos, 0.3f).setFrom(_tran.anchoredPosition3D).setDelay(0.1f*i).setOnComplete(()=>{
				LeanTween.move(_go.GetComponent<RectTransform>(),targetObj.anchoredPosition3D, 0.4f).setEase(LeanTweenType.linear).setOnComplete(()=>{
					_go.SetActive(false);
					// played is shared by every icon of this call, so only the first icon to land
					// credits rewardAmount and refreshes the counters.
					if(!played){
						played = true;
						
						if(route == 1){
							StaticHelper.addUserProfileValue_Gem((double)(int)rewardAmount);
						}else if(route == 2){
							StaticHelper.addUserProfileValue_FriendPt((double)(int)rewardAmount);
						}
						
						refreshCoin();
					}
				});
			});
		}
	}
	public void PressCancel(){
		Exit ();
	}

	/// <summary>
	/// The gem and movie buttons both lead to the same single payout.
	/// </summary>
	public void PressGem(){
		GetReward ();
	}

	public void PressMoive(){
		GetReward();
	}



}
