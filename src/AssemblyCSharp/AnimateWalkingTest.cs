/*
 * Keeps the target object walking back and forth around the spot where it was placed, using a pair
 * of LeanTween moves that restart each other without end.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class AnimateWalkingTest : MonoBehaviour {

		public GameObject target;
		private Vector3 v3;
		public float dem = 1.0f;
		// Use this for initialization
		void Start () {
			v3 = target.transform.position;
			float rad1 = Random.Range(-2.0f,2.0f);
			float rad2 = Random.Range(-2.0f,2.0f);
			// v3 keeps the position from before this random offset of up to 2 units, so the walk
			// is centred on that original spot and not on the offset one.
			target.transform.position = new Vector3(v3.x + rad1,v3.y + rad2,v3.z);
			Walk ();
		}
		private void Walk(){
			dem = Random.Range (-1.01f,1.01f);
			// The target moves to v3 plus dem on both axes over 3 seconds, then to v3 minus dem
			// over 3 seconds, and the second completion calls Walk again with a new dem.
			LeanTween.move (target,new Vector3(v3.x + dem,v3.y + dem,v3.z),3f).setOnComplete(() => {
				LeanTween.move (target,new Vector3(v3.x - dem,v3.y - dem,v3.z),3f).setOnComplete(() => {
					Walk ();
				});
			});
		}
	}
}
