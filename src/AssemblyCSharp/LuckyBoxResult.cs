/*
 * Carries one anti-cheat obscured integer, luckyId, defaulting to zero.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
namespace AssemblyCSharp
{
	public class LuckyBoxResult : MonoBehaviour {



		public ObscuredInt luckyId = 0;



	}
}
