/*
 * Animates a product box through its life. ResetForReuse returns it to an empty, open state.
 * PutItemInto drops an item in and closes the box frame by frame, or UpdateSellingIcon jumps
 * straight to the closed, holding state. SaleNow opens the box, shows the products and starts a
 * looping pulse. OnSaleByOne pops one of four copies of the product per sale. SellFinish shrinks
 * the box, resets it and then calls the caller's continuation. The box artwork is spc.item frames
 * 0 through 4.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
public class ConveyorBox : MonoBehaviour {

    public RectTransform selfRect;
    public Image box;
    public SpriteChooser spc;
    public Image itemInto;
    public Image iconOnBox;
    public GameObject sellingBacklight;
    public RectTransform sellingBox;
    public RectTransform flashingBox;
    public Image[] products;
    public Image[] sellProducts;
    private int currentPtr;
    private bool isSelling;
    private bool isHolding;
    private bool closeCollapse;

    /// <summary>
    /// These are the starting anchored positions of the four sellProducts images, so each pop-up
    /// can be put back where it began.
    /// </summary>
    private Vector3[] arrayOfPosition = new Vector3[4];
    private float DefaultScale = 1.6f;
    /// <summary>
    /// closePtr steps through the spc.item frames from 1 up to 4 while the box closes.
    /// </summary>
    private int closePtr = 1;

    void Awake()
    {
        selfRect = this.GetComponent<RectTransform>();
        // Awake reads indexes 0 to 3, so sellProducts must hold at least four images.
        arrayOfPosition[0] = sellProducts[0].rectTransform.anchoredPosition3D;
        arrayOfPosition[1] = sellProducts[1].rectTransform.anchoredPosition3D;
        arrayOfPosition[2] = sellProducts[2].rectTransform.anchoredPosition3D;
        arrayOfPosition[3] = sellProducts[3].rectTransform.anchoredPosition3D;
    }
    void Start()
    {
        ResetForReuse();
    }

	public bool IsSelling(){
		return isSelling;
	}

    public void ResetForReuse()
    {
        this.closePtr = 1;
        this.isHolding = false;
        this.closeCollapse = false;
		isSelling = false;
        box.sprite = spc.item[0];
        sellingBacklight.gameObject.SetActive(false);
        iconOnBox.gameObject.SetActive(false);
        itemInto.gameObject.SetActive(false);
        sellProducts[0].gameObject.SetActive(false);
        sellProducts[1].gameObject.SetActive(false);
        sellProducts[2].gameObject.SetActive(false);
        sellProducts[3].gameObject.SetActive(false);
        products[0].gameObject.SetActive(false);
        products[1].gameObject.SetActive(false);
        products[2].gameObject.SetActive(false);
        products[3].gameObject.SetActive(false);
        box.gameObject.SetActive(true);
        sellingBox.gameObject.SetActive(false);
        // This stops only the tweens aimed at this object's own GameObject. The scale set
        // afterwards overrides whatever scale those tweens had reached.
        LeanTween.cancel(this.gameObject);
        float localScale = DefaultScale;
        Vector3 aVec = new Vector3(localScale, localScale, localScale);
        this.gameObject.transform.localScale = aVec;
    }

    public void OnSaleByOne()
    {
        // currentPtr is increased before the modulo, so the slots cycle 1, 2, 3, 0. If the chosen
        // slot is still animating, this sale shows nothing, but the counter still moves on.
        currentPtr++;
        Image spriteImage = sellProducts[currentPtr % 4];
        if (!LeanTween.isTweening(spriteImage.gameObject))
        {
            spriteImage.rectTransform.anchoredPosition3D = arrayOfPosition[currentPtr % 4];
            spriteImage.gameObject.SetActive(true);
            LeanTween.move(spriteImage.rectTransform, new Vector3(0f, 300f, 0f), 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
            {
                // currentPtr is read when this callback runs, 0.5 s later, so the image returns to
                // the position of whatever slot is current at that moment.
                LeanTween.move(spriteImage.rectTransform, arrayOfPosition[currentPtr % 4], 0.5f).setEase(LeanTweenType.easeInQuad);
            });
            // The 1 s spin matches the 0.5 s rise plus the 0.5 s fall, so the image hides as the
            // round trip ends.
            LeanTween.rotate(spriteImage.rectTransform, 360f, 1f).setOnComplete(() =>
            {
                spriteImage.gameObject.SetActive(false);
            });
        }
    }
    public void PutItemInto(Sprite sellingSprite, Sprite resourceSprite)
    {
		isSelling = true;
        itemInto.sprite = resourceSprite;
        iconOnBox.sprite = sellingSprite;
        itemInto.gameObject.SetActive(true);
        sellProducts[0].sprite = sellingSprite;
        sellProducts[1].sprite = sellingSprite;
        sellProducts[2].sprite = sellingSprite;
        sellProducts[3].sprite = sellingSprite;
        // The item falls from y 120 to 0 while the next tween fades it out over the same 0.5 s.
        // When the fade ends, the icon appears and the box closes.
        LeanTween.move(itemInto.rectTransform, new Vector3(0f, 0f, 0f), 0.5f).setFrom(new Vector3(0f, 120f, 0f));
        LeanTween.alpha(itemInto.rectTransform, 0f, 0.5f).setOnComplete(() =>
        {
            iconOnBox.gameObject.SetActive(true);
            CloseBox();
        }).setFrom(1f);
    }

    public void UpdateSellingIcon(Sprite sellingSprite)
    {
        iconOnBox.sprite = sellingSprite;
        iconOnBox.gameObject.SetActive(true);
        sellProducts[0].sprite = sellingSprite;
        sellProducts[1].sprite = sellingSprite;
        sellProducts[2].sprite = sellingSprite;
        sellProducts[3].sprite = sellingSprite;
        // Shows the last closing frame directly and marks the box as holding, skipping the closing
        // animation.
        box.sprite = spc.item[4];
        isHolding = true;
    }

    public bool CheckIsHolding()
    {
        return isHolding;
    }

    public void SaleNow(bool openBoxNow)
    {
		isSelling = true;

        OpenBox(openBoxNow);
        sellingBacklight.gameObject.SetActive(true);
        // After a 1 s delay the box scale pulses to one with an elastic ease and loops. It only
        // stops when SellFinish cancels the tweens on the box.
        LeanTween.scale(box.rectTransform, Vector3.one, 0.6f).setDelay(1f).setEase(LeanTweenType.easeInElastic).setLoopPingPong();
    }

    public void SellFinish(System.Action nextRun)
    {
        isSelling = false;
        for (int i = 0; i < products.Length; i++)
        {
            products[i].gameObject.SetActive(false);
        }
        sellingBox.gameObject.SetActive(false);
        box.gameObject.SetActive(true);
        iconOnBox.gameObject.SetActive(false);
        // The looping pulse must be cancelled first, or it would fight the shrink to zero.
        LeanTween.cancel(box.gameObject);
        LeanTween.scale(box.gameObject, Vector3.zero, 0.5f).setOnComplete(()=>
        {
            ResetForReuse();
            nextRun();
        });
        
        // isHolding is cleared at once, while ResetForReuse and nextRun run only after the 0.5 s
        // shrink ends.
        isHolding = false;
    }
    public void TryIcon(Sprite value)
    {
        iconOnBox.sprite = value;
        iconOnBox.gameObject.SetActive(true);
    }
    public void HideIcon()
    {
        iconOnBox.gameObject.SetActive(false);
    }
    void CloseBox()
    {
        CloseBox(false);
    }
    void CloseBox(bool needCollapse)
    {
        // The closing sequence starts at frame 1. NextClose is then called by name every 0.2 s.
        closePtr = 1;
        box.sprite = spc.item[closePtr];
        this.Invoke("NextClose",0.2f);
    }
    void NextClose()
    {
        // Frames 1, 2 and 3 are shown 0.2 s apart, then closePtr reaches 4. The box holds frame 4
        // and no further call is scheduled, so the whole close takes 0.6 s.
        closePtr++;
        if (closePtr < 4)
        {
            box.sprite = spc.item[closePtr];
            this.Invoke("NextClose", 0.2f);
        }
        else
        {
            if (closePtr > 4)
            {
                closePtr = 4;
            }
            box.sprite = spc.item[closePtr];
            // When closeCollapse is set, the box hides itself and resets once it has closed.
            if (closeCollapse) {

                box.gameObject.SetActive(false);
                iconOnBox.gameObject.SetActive(false);
                ResetForReuse();
            }

        }
    }
    void OpenBox()
    {
        OpenBox(false);
    }
    void OpenBox(bool openNow)
    {
        // openNow shows the open contents at once. Otherwise frames 4 to 0 play at 0.2 s steps,
        // and the swap to sellingBox happens at 0.8 s.
        if (openNow)
        {
            box.sprite = spc.item[0];
            sellingBox.gameObject.SetActive(true);
            box.gameObject.SetActive(false);
            for (int i = 0; i < products.Length; i++)
            {
                // Each product copies whatever iconOnBox shows at this moment, so the icon must be
                // set before the box opens.
                products[i].sprite = iconOnBox.sprite;
                products[i].SetNativeSize();
                products[i].gameObject.SetActive(true);
            }
        }
        else
        {
            box.sprite = spc.item[4];
            LeanTween.delayedCall(0.2f, () =>
            {
                box.sprite = spc.item[3];
            });
            LeanTween.delayedCall(0.4f, () =>
            {
                box.sprite = spc.item[2];
            });
            LeanTween.delayedCall(0.6f, () =>
            {
                box.sprite = spc.item[1];
            });
            LeanTween.delayedCall(0.8f, () =>
            {
                box.sprite = spc.item[0];
                sellingBox.gameObject.SetActive(true);
                box.gameObject.SetActive(false);
                for (int i = 0; i < products.Length; i++)
                {
                    products[i].sprite = iconOnBox.sprite;
                    products[i].SetNativeSize();
                    products[i].gameObject.SetActive(true);
                }
            });
        }
    }
}
}
