/*
 * Tracks a sorted set of floor numbers behind one notice button: the first floor added shows the
 * button and registers it with RightSideButtonManager, removing the last one hides and unregisters
 * it, and DrawNextAvailableFloor cycles the camera through the floors in ascending order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class RightSideNoticeScript : MonoBehaviour {
		public GameObject buttonObject;

		/// <summary>
		/// Makes OpenNewButton and CloseButton run once per showing, not once per floor.
		/// </summary>
		bool isShowing=false;
		int loopFloorNumber=0;
		public RectTransform pointingArrow;

		SortedList<int,int> activatingFloor=new SortedList<int, int>();

		public void ActivatePointingArrow()
		{
			pointingArrow.gameObject.SetActive (true);
		}

		public void DeActivatePointingArrow()
		{
			pointingArrow.gameObject.SetActive (false);
		}

		public bool CheckIsShowing()
		{
			return isShowing;
		}

		public void AssignNewFloor(int num)
		{
			if (!activatingFloor.ContainsKey (num)) {
			
				activatingFloor.Add (num,num);
			}

			if(isShowing==false)
			{
				isShowing=true;

				buttonObject.SetActive(true);
				LeanTween.scale(buttonObject,Vector3.one,0.5f).setFrom(Vector3.zero);

				RightSideButtonManager.GetInstance().OpenNewButton(gameObject);
			}
		}

		public void RemoveFloor(int num)
		{
			if (activatingFloor.ContainsKey (num)) {
			
				activatingFloor.Remove (num);
			}

			if (activatingFloor.Count == 0 && isShowing==true) {

				buttonObject.SetActive(false);
				isShowing=false;

				RightSideButtonManager.GetInstance().CloseButton(gameObject);
			}
		}

		public void DrawNextAvailableFloor()
		{
			if (activatingFloor.Count > 0) {
			
				// Example with floors {2,5,7}: calls pick 2, 5 and 7; then 7 ≥ 7 resets to 0 and 2
				// comes next. Keys of 0 or below are never picked.
				if (loopFloorNumber >= activatingFloor.Keys[activatingFloor.Count - 1]) {
					loopFloorNumber = 0;

				}

				foreach (int p in activatingFloor.Keys) {
				
					if (p>loopFloorNumber) {
					
						loopFloorNumber=p;

						TowerFloorScript.GetInstance().MoveCameraToTargetFloor(p-1);
						break;
					}
				}

			}

		}
	}
}
