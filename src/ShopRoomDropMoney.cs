/*
 * Spawns a dropped-coin pickup in a shop room. SetUpPathMan sets the draw order for the floor and
 * shows the sprite and particle for the coin rarity. It then starts a drop bounce that ends in a
 * looping shake. PickMoney hands the object back to the PathManager, emits the tip as coins and
 * destroys the object.
 */
using UnityEngine;
using System;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
public class ShopRoomDropMoney :MonoBehaviour {
	public SpriteRenderer money;
	public SpriteRenderer Icon_1;
	public SpriteRenderer Icon_2;
	public Canvas money_Can;
	public SpriteChooser sc;
	public ParticleSystem[] coins_PE;
	private PathManager pm;
	private double tips;

	public void SetUpTips(double _Tips){
		this.tips = _Tips;
	}

	public void SetUpPathMan(PathManager _pm,int FloorNum,int CoinsRarity){
		pm = _pm;
		// Each floor gets its own band of 100 sorting orders; floor 0 gives 501, with Icon_2 one
		// above at 502.
		money.sortingOrder = 100 * (FloorNum + 1) + 401;
		Icon_1.sortingOrder = 100 * (FloorNum + 1) + 401;
		Icon_2.sortingOrder = 100 * (FloorNum + 1) + 402;
		money_Can.sortingOrder = 100 * (FloorNum + 1) + 401;
		Icon_1.gameObject.SetActive (false);
		// CoinsRarity is 1-based and selects sprite and particle index CoinsRarity - 1.
		Icon_1.sprite = sc.GetSprite (CoinsRarity - 1);
		for(int i=0;i<coins_PE.Length;i++){
			if(i == CoinsRarity - 1){
				coins_PE[i].gameObject.SetActive(true);
				coins_PE[i].GetComponent<Renderer>().sortingOrder = 100*(FloorNum + 1) +401;
				coins_PE[i].Play();
			}else{
				coins_PE[i].Stop();
				coins_PE[i].gameObject.SetActive(false);
			}
		}
		

		DropMoney ();
	}
	public void PickMoney(){
		pm.PickMoney (this.gameObject);
		IconEmitter.GetInstance().Edmit_Coin(this.gameObject,tips,(ObscuredInt)4,1.5f,1f);
		SoundFXManager.GetInstance().PickUpCoinLite();
		// Range with int arguments excludes the upper bound and returns 1 to 3, so a point is
		// emitted two times in three.
		if(UnityEngine.Random.Range(1,4) > 1){
			IconEmitter.GetInstance().Edmit_FdPoint(this.gameObject,1d,(ObscuredInt)1,1.5f,1f);
		}
		// Pending tweens and the Shake invoke are stopped first, so none of them runs against the
		// destroyed object.
		if(LeanTween.isTweening(Icon_1.gameObject)){
			LeanTween.cancel(Icon_1.gameObject);
		}
		if(IsInvoking("Shake")){
			CancelInvoke("Shake");
		}
		Destroy (this.gameObject);
	}

	private void DropMoney(){
		float money_PosY = money.transform.localPosition.y;
		LeanTween.moveLocalY(money.gameObject,money_PosY + 0.4f,0f).setOnComplete(()=>{
			LeanTween.moveLocalY(money.gameObject,money_PosY + 0.55f,0.25f).setOnComplete(()=>{
				LeanTween.moveLocalY(money.gameObject,money_PosY,0.13f).setOnComplete(()=>{
					Icon_1.gameObject.SetActive(true);
					Shake();
				});
			});
		});
	}
	/// <summary>
	/// Each cycle bobs the icon through four 0.2 s moves and then waits 0.6 s before repeating.
	/// </summary>
	void Shake(){
		{
			LeanTween.moveLocalY(Icon_1.gameObject,1.036f,0.2f).setOnComplete(()=>{
				LeanTween.moveLocalY(Icon_1.gameObject,0.916f,0.2f).setOnComplete(()=>{
					LeanTween.moveLocalY(Icon_1.gameObject,1.036f,0.2f).setOnComplete(()=>{
						LeanTween.moveLocalY(Icon_1.gameObject,0.736f,0.2f).setOnComplete(()=>{
							Invoke("Shake",0.6f);
						});
					});
				});
			});
		}
	}
}
