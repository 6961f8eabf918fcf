/*
 * Plays a press-and-hold frame animation on a sprite. A touch resets to the first frame, lifts the
 * sprite and fades it in, then steps one frame every 0.1 s while it is held. Running past the last
 * frame sets finish and calls the callback given to Setup, so Setup must run before a hold can
 * complete. Releasing earlier cancels the pending step, and StartAnim then fades the sprite out
 * and lowers it.
 */
using AssemblyCSharp;
using UnityEngine;
using System;

public class SelfMakeSpriteAnim : MonoBehaviour {

    public SpriteRenderer sp;
    public SpriteChooser sc;

    private bool holding;
    private bool finish;

    private int currentPointer;

    private Action finishAction;

    public void Setup(Action _fa){
        finishAction = _fa;
    }

    public void OnTouchTP () {
		Debug.Log("OnTouch");
        currentPointer = 0;
        sp.sprite = sc.GetSprite(0);
        finish = false;
        holding = true;
        LeanTween.moveLocalY(sp.gameObject, 1.3f, 0.1f);
        LeanTween.color(sp.gameObject,new Color(1,1,1,1),0.15f).setOnComplete(()=>{
            Invoke("StartAnim",0.1f);
        });
	}

	public void OnReleaseTP () {
		Debug.Log("OnRelease");
        holding = false;
        CancelInvoke("StartAnim");
        if(!finish){
            StartAnim();
        }
	}

    public void StartAnim(){
        if(holding && !finish)
        {
            currentPointer +=1;
            Sprite _nextS = sc.GetSprite(currentPointer);
            // A null sprite means the pointer ran past the last frame; finish stays true until the
            // next touch, so a later release does nothing.
            if(_nextS == null){
                finish = true;
            }else {
                sp.sprite = _nextS;   
                Invoke("StartAnim",0.1f);     
            }
        }
        if(!holding && !finish)
        {
            currentPointer = 0;
            sp.sprite = sc.GetSprite(0);
            LeanTween.color(sp.gameObject,new Color(1,1,1,0),0.15f).setOnComplete(()=>{
                LeanTween.moveLocalY(sp.gameObject, 0f, 0.05f);
            });
            finish = false;
        }

        if(finish){
            holding = false;
            currentPointer = 0;
            finishAction();
        }
    }
}
