/*
 * Opens the rank list by having NpcRankController rebuild it, and Exit hides this box.
 */
using UnityEngine;
using DataObject;
using AssemblyCSharp;

public class NpcRankBoxScript : MonoBehaviour {
	public NpcRankController npcRankController;

	private bool setuped = false;
	
	public void Open() {
		SetupNpcList();
	}

	private void SetupNpcList() {
		npcRankController.Setup();
	}

	public void Exit() {
		gameObject.SetActive(false);
	}
}
