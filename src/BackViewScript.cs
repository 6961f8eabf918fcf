/*
 * Keeps the background layers (two land levels, the sea and three clouds) at heights that follow
 * the AutoMapMover's vertical position. Each layer is offset by its own fraction, so the layers
 * drift at different rates. SetSea does the work, and it runs on every camera scroll registered in
 * Start and on either Run overload.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BackViewScript : MonoBehaviour {

	public Transform LandLevel = null;
	public Transform LandLevel2 = null;
	public Transform SeaLevel = null;

	public Transform Cloud1 = null;
	public Transform Cloud2 = null;
	public Transform Cloud3 = null;
	static BackViewScript Instance;

	public static BackViewScript GetInstance() {
		return Instance;
	}
	void Awake() {
		Instance = this;
		MelsatixUtils.AllChildAddSO_3D (gameObject.transform, -5);
	}

	void Start () {
		AutoMapMover.GetInstance ().camera_st.SubScrolling (() => {
			SetSea();
		});

	}

	public void Run() {
		SetSea ();
	}

	/// <summary>
	/// The float argument is ignored.
	/// </summary>
	public void Run(float _f) {
		SetSea ();
	}

	void SetSea() {
		Transform tf = AutoMapMover.GetInstance().gameObject.transform;

		float mapMaxY = 0.05f;
		float stopY = 30;

		// Below y 30 the layers are pinned at fixed heights instead of tracking the mover.
		if (tf.position.y < stopY) {
			LandLevel2.position = new Vector3(SeaLevel.position.x, stopY  , SeaLevel.position.z);
			SeaLevel.position = new Vector3(SeaLevel.position.x, 8.2f + stopY, SeaLevel.position.z);

			Cloud1.position = new Vector3(Cloud1.position.x, stopY, Cloud1.position.z);
			Cloud2.position = new Vector3(Cloud2.position.x, stopY, Cloud2.position.z);
			Cloud3.position = new Vector3(Cloud3.position.x, stopY, Cloud3.position.z);
		} else {
			// LandLevel2 takes the sea's x and z. At mover y 100, LandLevel2 = 100 - 100*4*0.05 =
			// 80, SeaLevel = 108.2 - 1 = 107.2 and Cloud1 = 99.8, so layers with smaller factors
			// stay closer to the mover.
			LandLevel2.position = new Vector3 (SeaLevel.position.x, tf.position.y - (tf.position.y * 4.0f * mapMaxY), SeaLevel.position.z);
			SeaLevel.position = new Vector3 (SeaLevel.position.x, tf.position.y + 8.2f - (tf.position.y * 0.2f * mapMaxY), SeaLevel.position.z);

			Cloud1.position = new Vector3 (Cloud1.position.x, tf.position.y - (tf.position.y * 0.04f * mapMaxY), Cloud1.position.z);
			Cloud2.position = new Vector3 (Cloud2.position.x, tf.position.y - (tf.position.y * 0.05f * mapMaxY), Cloud2.position.z);
			Cloud3.position = new Vector3 (Cloud3.position.x, tf.position.y - (tf.position.y * 0.1f * mapMaxY), Cloud3.position.z);
			transform.position = Vector3.zero;
		}

	}
}
