/*
 * Loops a SpriteRenderer through the actions sprites, one frame per interval seconds. AssignFloor
 * sets its sorting order from a floor number.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class AnimateWorker : MonoBehaviour {

		public float interval=0.2f;

		public SpriteRenderer target;

		public Sprite[] actions;

		private float lastTime;
		private int pointer;

		private int floorNum;

		// Update is called once per frame
		void Update () {
			lastTime += Time.deltaTime;
			if (lastTime >= interval) {
				lastTime = 0.0f;
				pointer++;

				// pointer is increased before it is used, so the first frame shown is actions[1 %
				// Length]. The modulo wraps it back to the start.
				target.sprite = actions[pointer%actions.Length];
			}
		}

		public void AssignFloor(int _floorNum){
			floorNum = _floorNum;
			target.sortingOrder = (_floorNum * 100) + 300;
		}
	}
}
