/*
 * Side bar that briefly slides in to show a storage count, optionally flies an object into it, and
 * then animates the count and the fill. ShowInventory positions the bar and restarts the hide
 * timer. It then runs the count update either at once or after the flying object reaches the point
 * captured in Start. HideBar slides the bar back out and tells LeftSideButtonManager it is no
 * longer showing, using the index from the last call.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShareStorageBar : MonoBehaviour {

    public Image inventoryBar;
    public Text inventoryText;
    public RectTransform storageRect;
    public Image Icon;
    int cacheIndex;
    /// <summary>
    /// Local x of the bar while shown; HideBar moves it to -100.
    /// </summary>
    float Ori_Pos_X = 275;

    Vector3 Final;
    private void Start()
    {
        // World position of the storage icon, used as the end point of every flight path.
        Final = storageRect.transform.position;
    }

    private void HideBar()
    {
        LeanTween.moveLocalX(gameObject, -100, 0.5f).setEase(LeanTweenType.easeInCubic);
        LeftSideButtonManager.GetInstance().RemoveShowingObj(gameObject, cacheIndex);
    }

    public void ShowInventory(float originalInventory , float maxInventory , float currentInventory ,float delayCall , GameObject flyObj , Sprite IconSprite , int Index , bool isMission)
    {
        
        // Cancelling and re-invoking restarts the hide timer, so repeated calls keep the bar
        // visible until 1.5 s after the latest call's delay.
        CancelInvoke("HideBar");
        // Skips repositioning while the bar is already tweening, so a call during a slide does not
        // restart it.
        if (LeanTween.isTweening(gameObject) == false)
        {
            //擺在動畫面
            LeanTween.moveLocalY(gameObject, LeftSideButtonManager.GetInstance().GetShow_Y(gameObject), 0);
            LeanTween.moveLocalX(gameObject, Ori_Pos_X, 0.3f).setEase(LeanTweenType.easeOutCubic);
        }
        Invoke("HideBar" , delayCall + 1.5f);

        Icon.sprite = IconSprite;
        cacheIndex = Index;

        Action toDo = (() =>
        {
            // Stops pulses left over from an earlier call so overlapping updates do not fight over
            // scale.
            LeanTween.cancel(inventoryText.gameObject);
            LeanTween.cancel(storageRect.gameObject);
            float _maxTxt = (maxInventory);
            float _currentTxt = (currentInventory);

            // The fill first shows the old value, then grows by exactly one unit whatever
            // currentInventory is: original 4 of max 10 goes from 0.4 to 0.5.
            inventoryBar.transform.localScale = new Vector3(Mathf.Min(1, originalInventory / _maxTxt), 1, 1);

            //是開闘關
            if (isMission && originalInventory == maxInventory)
            {
                inventoryText.text = GameText.getInstance().langMap[100116];
            }
            else
            {
                inventoryText.text = originalInventory + "/" + maxInventory;
            }

            inventoryText.rectTransform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            storageRect.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            LeanTween.scale(inventoryText.gameObject, Vector3.one, 0.3f);
            // After the 0.3 s pulse, the label switches to the rounded new count, or to langMap
            // entry 100116 when a mission reaches max.
            LeanTween.scale(storageRect.gameObject, Vector3.one, 0.3f).setOnComplete(() =>
            {
                    //是開闘關
                    if (isMission && currentInventory == maxInventory)
                    {
                        inventoryText.text = GameText.getInstance().langMap[100116];
                    }
                    else
                    {
                        inventoryText.text = Mathf.Round(_currentTxt) + "/" + maxInventory;
                    }
                });
            LeanTween.scale(inventoryBar.rectTransform, new Vector3(Mathf.Min(1, (originalInventory + 1) / _maxTxt), 1, 1), 0.3f);
        });

        if (flyObj != null)
        {
            // The flight starts 0.3 s after delayCall; reparenting keeps the object under the bar
            // while it moves.
            LeanTween.delayedCall(delayCall + 0.3f, () =>
            {
                flyObj.transform.SetParent(gameObject.transform);
                Vector3 Ori = flyObj.transform.position;
                Vector3 Second = Ori + Vector3.zero;
                Vector3 Final2 = Final;
                float XDispertion = 2.0f, YDispertion = 7.0f, XDispertion2 = 4.0f, YDispertion2 = 8.0f;
                // Integer Random.Range excludes its upper bound, so X is -4 to 3 and X2 is X plus
                // -2 to 2, in tenths of the distance to the target. The two middle points sit at
                // 0.2 and 0.8 of the height difference.
                XDispertion = UnityEngine.Random.Range(-4, 4);
                YDispertion = 2.0f;
                XDispertion2 = XDispertion + UnityEngine.Random.Range(-2, 3);
                YDispertion2 = 8.0f;
                Vector3 middle1 = new Vector3(Second.x + (Final2.x - Second.x) / 10.0f * (XDispertion), Second.y + (Final2.y - Second.y) / 10.0f * (YDispertion), Second.z);
                Vector3 middle2 = new Vector3(Second.x + (Final2.x - Second.x) / 10.0f * (XDispertion2), Second.y + (Final2.y - Second.y) / 10.0f * (YDispertion2), Second.z);
                Vector3[] path = new Vector3[] { Ori, middle1, middle2, Final };
                // On arrival, the count update runs and the flown object is destroyed 0.1 s later.
                LeanTween.move(flyObj, path, 0.65f).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
                {
                    toDo();
                    Destroy(flyObj, 0.1f);
                });
            });
        }
        else
        {
            // Without a flying object, the update runs at once with no delay.
            toDo();
        }
        
    }
}
