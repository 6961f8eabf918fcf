/*
 * Steps a SpriteChooser through a chain of sprites on a timer, resizing to each one through
 * ChangeSpriteWithSize_2D. Setup and Stop restore NormalSprite, while Pause leaves the current
 * frame on screen.
 */
using UnityEngine;

public class SpriteAnimator2D : MonoBehaviour {


    public SpriteChooser Sc ;
    public Sprite NormalSprite;
    public Sprite[] SpriteChain1;


    //形態一
    //ーー意味：毎フレームの時間
    //事業：指定しない場合：〇timePerFrame = time / SpriteChain1.Length;
    //指定場合：〇timePerFrame = time;
    //
    //形態二　☆☆時間通りというと
    //ーー意味：総再生時間
    //事業：指定しない場合：〇timePerFrame = time / SpriteChain1.Length;
    //指定場合：×
    public bool isTimePerFrame;
    public float time;

    public bool repeating;

	int currentId;
	float timePerFrame;
    
	public void Setup(){

        if (IsInvoking("changeSprite"))
        {
            CancelInvoke("changeSprite");
        }

        Sc.ChangeSpriteWithSize_2D(NormalSprite);

	}



    public void Play(){
		
		if(IsInvoking("changeSprite"))
        CancelInvoke("changeSprite");

		currentId = 0;

        if (isTimePerFrame) {
            timePerFrame = time;
        }
        else{
            // For example, a time of 1 with 4 sprites gives 0.25 seconds per frame; the chain must
            // be non-empty, because changeSprite reads index 0 immediately.
            timePerFrame = time/SpriteChain1.Length;
        }

		changeSprite ();
	}

    public void Pause(){
		if(IsInvoking("changeSprite"))
        CancelInvoke("changeSprite");
	}

    public void Stop(){
		if(IsInvoking("changeSprite"))
        CancelInvoke("changeSprite");

		currentId = 0;

        Sc.ChangeSpriteWithSize_2D(NormalSprite);
    }

    void changeSprite(){

        Sc.ChangeSpriteWithSize_2D(SpriteChain1[currentId]);

        currentId++;

        // Without repeating, no further invoke is scheduled and the last sprite stays on screen
        // rather than NormalSprite.
        if (currentId >= SpriteChain1.Length)
        {
            if (repeating)
            {
                currentId = 0;
                Invoke("changeSprite", timePerFrame);
            }
        }
        else
        {
            Invoke("changeSprite", timePerFrame);
        }
    }

}
