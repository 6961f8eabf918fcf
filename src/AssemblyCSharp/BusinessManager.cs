/*
 * Singleton component whose main-tap handler advances the NPC manager one step, then emits a coin
 * effect from that manager's object; GetInstance returns null until Awake runs.
 */
using UnityEngine;
namespace AssemblyCSharp
{
    public class BusinessManager : MonoBehaviour
    {
        private static BusinessManager instance;

        void Awake()
        {
            instance = this;
        }

        public static BusinessManager GetInstance()
        {
            return instance;
        }

        public void OnMainTap()
        {
            ManagerNPC.GetInstance().MoveNext();
            // The coin amount is the fixed 20, and the emitter is passed the NPC manager's own
            // object, so the coins appear at the NPC rather than at the tap point.
            IconEmitter.GetInstance().Edmit_Coin(ManagerNPC.GetInstance().gameObject, 20d, 1);
        }
    }
}
