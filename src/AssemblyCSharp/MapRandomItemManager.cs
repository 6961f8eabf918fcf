/*
 * Spawns random map items one at a time and tracks which on-map objects the UI icon points to.
 * Update adds frame time only while no item is open. After 120 seconds it activates a random entry
 * of randomItem and marks one as open, and FinishOpen clears that mark. ShowTheIcon and
 * RemoveFromSecen keep nextItemList, which is filled by both map items and the chance box, and the
 * shared random-event icon stays visible while the list is not empty. Pressing that icon outside
 * the tutorial moves the map camera to the next listed object, wrapping to the first.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace AssemblyCSharp
{
    public class MapRandomItemManager : MonoBehaviour
    {
        public MapRandomItem[] randomItem;
        /// <summary>
        /// This is true between the first ShowTheIcon and the removal that empties the list, so the
        /// pop-in tween plays only when the icon first appears.
        /// </summary>
        bool isShowing = false;
        private static MapRandomItemManager instance;
        /// <summary>
        /// This is the index into nextItemList used by SwitchToNextItem. Removals do not change it;
        /// the next press wraps it to 0 if it has run past the end.
        /// </summary>
        private int currentPtr = 0;
        public LinkedList<GameObject> nextItemList = new LinkedList<GameObject>();

        /// <summary>
        /// Only 0 and 1 are used: 1 while an activated item is waiting to be opened, and 0
        /// otherwise.
        /// </summary>
        ObscuredInt currentOpen = 0;
        ObscuredFloat currentCounter = 0;

        void Awake()
        {
            instance = this;
        }

        public static MapRandomItemManager GetInstance()
        {
            return instance;
        }

        public void ActivateImmediate()
        {
            // Nothing happens while an item is already open, and currentCounter is left unchanged.
            if (currentOpen == 0)
            {
                int pickUp = UnityEngine.Random.Range(0, randomItem.Length);
                randomItem[pickUp].Activate();
                currentOpen = 1;
            }
        }

        public void FinishOpen()
        {
            currentCounter = 0;
            currentOpen = 0;
        }

        void Update()
        {
            if (currentOpen != 0)
            {
                return;
            }


            currentCounter = currentCounter + Time.deltaTime;
            // The counter resets to 0 in FinishOpen and right after a spawn, so spawns are at
            // least 120 seconds apart and the wait only starts once the previous item is finished.
            if (currentCounter > 120)
            {
                int pickUp = UnityEngine.Random.Range(0, randomItem.Length);
                randomItem[pickUp].Activate();
                currentOpen = 1;
                currentCounter = 0;
            }
        }

        public void ShowTheIcon(GameObject item)
        {
            // The list accepts the same object more than once, and each RemoveFromSecen removes
            // one entry, so the icon stays until every added entry is gone.
            nextItemList.AddLast(item);
            if (!isShowing)
            {
                // show icon
                isShowing = true;
                SmallUIScript.GetInstance().randomEventIconImage.gameObject.SetActive(true);
                LeanTween.scale(SmallUIScript.GetInstance().randomEventIconImage.gameObject, Vector3.one, 0.7f).setEase(LeanTweenType.easeOutBack);
            }
        }

        public void RemoveFromSecen(GameObject item)
        {
            // Removing an object that is not listed does nothing, which lets Deactivate call this
            // on items that were never shown.
            if (nextItemList.Contains(item))
            {
                nextItemList.Remove(item);
                if (nextItemList.Count <= 0)
                {
                    // close icon
                    isShowing = false;
                    SmallUIScript.GetInstance().randomEventIconImage.gameObject.SetActive(false);
                }
            }
        }

        public void OnPressIcon()
        {
            if (!TowerFloorScript.GetInstance().GetIsTutor()
            && TowerFloorScript.GetInstance().GetTutorNum() == -999
            )
            {
                SwitchToNextItem();
            }
        }


        public void SwitchToNextItem()
        {
            if (nextItemList.Count > 0)
            {
                // The pointer moves forward before it is read. From currentPtr 0, the first press
                // goes to the second entry. With three entries the presses go 1, 2, then wrap to
                // 0. With one entry every press goes to index 0.
                if (nextItemList.Count > currentPtr + 1)
                {
                    currentPtr += 1;
                    GameObject find = IndexOfLinkedList(currentPtr);
                    UIDragDetector.GetInstance().StopScroll();
                    // Scrolling is stopped before the camera mover tweens to the item's x and y at
                    // z -10 over 0.4 seconds, and the drag position is reset only after the move
                    // completes.
                    LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(find.transform.position.x, find.transform.position.y, -10), 0.4f).setOnComplete(() =>
                    {
                        UIDragDetector.GetInstance().ResetDragPos();
                    });

                }
                else
                {
                    currentPtr = 0;
                    GameObject find = IndexOfLinkedList(currentPtr);
                    UIDragDetector.GetInstance().StopScroll();
                    LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(find.transform.position.x, find.transform.position.y, -10), 0.4f).setOnComplete(() =>
                    {
                        UIDragDetector.GetInstance().ResetDragPos();
                    });

                }
            }

        }

        /// <summary>
        /// Walks value steps from the head of the list. Callers keep value below Count, because
        /// stepping past the last node would give a null node.
        /// </summary>
        private GameObject IndexOfLinkedList(int value)
        {
            LinkedListNode<GameObject> current = nextItemList.First;
            int counter = 0;
            while (counter < value)
            {
                counter += 1;
                current = current.Next;
            }
            return current.Value;
        }
    }
}
