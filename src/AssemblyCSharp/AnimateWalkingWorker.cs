/*
 * Plays a flip-book animation on a SpriteRenderer. Update adds up frame time and, once each
 * interval, steps to the next frame. When the front sequence runs out it switches to the back
 * sequence, and when that runs out it switches back. AssignFloor sets the draw order from a floor
 * number.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class AnimateWalkingWorker : MonoBehaviour {

		public float interval=0.2f;

		public SpriteRenderer target;

		public Sprite[] actionFront;
		public Sprite[] actionBack;
		public bool isFront = true;

		private float lastTime;
		private int pointer;

		private int floorNum;

		// Update is called once per frame
		void Update () {
			lastTime += Time.deltaTime;
			if (lastTime >= interval) {
				// Setting the timer back to zero, instead of subtracting interval, drops any time
				// left over from the frame.
				lastTime = 0.0f;
				pointer++;
				if (isFront) {
					// The pointer has gone past the last front frame, so the animation turns to
					// the back sequence and shows its frame 0.
					if (pointer >= actionFront.Length) {
						pointer = 0;
						isFront = false;
						target.sprite = actionBack[pointer%actionBack.Length];
					} else {
						target.sprite = actionFront[pointer%actionFront.Length];
					}
				} else {
					if (pointer >= actionBack.Length) {
						pointer = 0;
						isFront = true;
						target.sprite = actionFront[pointer%actionFront.Length];
					} else {
						target.sprite = actionBack[pointer%actionBack.Length];
					}
				}
			}
		}
		public void AssignFloor(int _floorNum){
			floorNum = _floorNum;
			// Each floor adds a band of 100 to the sorting order, so floor 2 draws at 500.
			target.sortingOrder = (_floorNum * 100) + 300;
		}
	}
}
