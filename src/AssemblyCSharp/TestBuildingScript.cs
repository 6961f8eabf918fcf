/*
 * Draws two immediate-mode GUI buttons that open the secret-event and business-event popups with
 * fixed arguments.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class TestBuildingScript : MonoBehaviour
	{
		void OnGUI()
		{

			if (GUI.Button(new Rect(10, 10, 200, 50), "Event"))
			{
				PopUpBoxScript.CallPopSecretEvent(1,1);
			}
			if (GUI.Button(new Rect(10, 60, 200, 50), "Biz"))
			{
				PopUpBoxScript.CallPopBusinessEvent(2,1);
			}
		}
	}
}
