/*
 * A tappable map item that grants a random reward after a timed load. Activate resets the tap
 * guard, shows the item and registers its icon with MapRandomItemManager. ClickOnDo swaps the
 * touch area for a loading ring that fills over five seconds. When the ring is full, the item pays
 * a reward, hides itself, calls FinishOpen so the manager can spawn the next item, and unregisters
 * the icon. Start calls Deactivate, so every item begins hidden.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
namespace AssemblyCSharp
{
    public class MapRandomItem : MonoBehaviour
    {

        public RectTransform emitPoint;
        public UnityEngine.UI.Image circleLoad;
        public RectTransform loadingPart;
        public RectTransform touchPart;
        public GameObject movable;
        public SpriteRenderer sourceIcon;

        ObscuredBool isClick = false;
        void Start()
        {
            Deactivate();
        }


        public void ClickOnDo()
        {
            // isClick blocks repeated taps during the load; only Activate clears it, so the item
            // cannot be opened twice per activation.
            if (isClick) { return; }
            isClick = true;
            loadingPart.gameObject.SetActive(true);
            LeanTween.scale(loadingPart.gameObject, Vector3.one, 0.6f).setEase(LeanTweenType.easeOutBack);
            touchPart.gameObject.SetActive(false);

            // The tween runs the value from 0 to 1 over 5 seconds and writes it to the ring's
            // fillAmount, so the ring is full exactly when the completion callback runs.
            LeanTween.value(this.gameObject, (float ratio) =>
                {
                    circleLoad.fillAmount = ratio;
                }, 0, 1, 5).setOnComplete(() =>
                    {
                        RandomGift();
                        movable.SetActive(false);
                        loadingPart.gameObject.SetActive(false);
                        sourceIcon.gameObject.SetActive(false);
                        // FinishOpen sets the manager's open flag and counter to zero, so the next
                        // random item appears about 120 seconds later.
                        MapRandomItemManager.GetInstance().FinishOpen();
                        // Removal comes after the item is hidden; if this was the last listed
                        // icon, the manager hides the random-event icon too.
                        MapRandomItemManager.GetInstance().RemoveFromSecen(sourceIcon.gameObject);
                    }
                );

            SoundFXManager.GetInstance().PlayPopUpCute();

        }

        public void Activate()
        {
            isClick = false;
            sourceIcon.gameObject.SetActive(true);
            MapRandomItemManager.GetInstance().ShowTheIcon(sourceIcon.gameObject);
            movable.SetActive(true);
            touchPart.gameObject.SetActive(true);
        }


        public void Deactivate()
        {
            movable.SetActive(false);
            touchPart.gameObject.SetActive(false);
            sourceIcon.gameObject.SetActive(false);
            MapRandomItemManager.GetInstance().RemoveFromSecen(sourceIcon.gameObject);
        }

        public void RandomGift()
        {
            // The integer Random.Range leaves out its upper bound, so the value is 0 to 5, and
            // each branch below has three of the six values, a 50/50 split.
            ObscuredInt randomValueChoose = UnityEngine.Random.Range(0, 6);

            switch (randomValueChoose)
            {
                case 0:
                case 1:
                case 2:
                    // The integer range gives 5 to 11 points; 12 is never picked.
                    IconEmitter.GetInstance().Edmit_FdPoint(emitPoint.gameObject, UnityEngine.Random.Range(5, 12), 2);
                    break;

                case 3:
                case 4:
                case 5:
                    ObscuredInt officeLv = StaticHelper.GetUserProfile().getUserOfficeLv();
                    // Coins scale with office level. At level 3 the range is Range(12, 30), which
                    // gives 12 to 29 coins.
                    IconEmitter.GetInstance().Edmit_Coin(emitPoint.gameObject, UnityEngine.Random.Range(officeLv * 4, officeLv * 10), 2);
                    break;
            }
            SoundFXManager.GetInstance().PlaySuccessEvent();
        }
    }
}
