/*
 * Forwards 3D and 2D collision enter and exit events to Target by SendMessage under the same
 * method names, unless the other object's name contains any skip word or it is one of the skip
 * objects. All four handlers apply the same two filters in the same order.
 */
using UnityEngine;

public class CollisionRedirector : MonoBehaviour {
    public string[] SkipContainWord;
    public GameObject[] SkipGameObject;
    public GameObject Target;

    private void OnCollisionEnter(Collision col) {
        // Name checks come first; a single match ends the handler without forwarding.
        for (int i = 0; i < SkipContainWord.Length; i++)
        {
            if (col.gameObject.name.Contains(SkipContainWord[i]))
            {
                return;
            }
        }
        for (int i = 0; i < SkipGameObject.Length; i++)
        {
            if (col.gameObject == SkipGameObject[i])
            {
                return;
            }
        }
        // SendMessage without options requires a receiver, so Target needs a matching method or
        // Unity logs an error; the collision data is passed as the argument.
        Target.SendMessage("OnCollisionEnter", col);
            
	}    
    private void OnCollisionExit(Collision col)
    {
        for (int i = 0; i < SkipContainWord.Length; i++)
        {
            if (col.gameObject.name.Contains(SkipContainWord[i]))
            {
                return;
            }
        }
        for (int i = 0; i < SkipGameObject.Length; i++)
        {
            if (col.gameObject == SkipGameObject[i])
            {
                return;
            }
        }
        Target.SendMessage("OnCollisionExit", col);
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        for (int i = 0; i < SkipContainWord.Length; i++)
        {
            if (col.gameObject.name.Contains(SkipContainWord[i]))
            {
                return;
            }
        }
        for (int i = 0; i < SkipGameObject.Length; i++)
        {
            if (col.gameObject == SkipGameObject[i])
            {
                return;
            }
        }
        Target.SendMessage("OnCollisionEnter2D", col);

    }
    private void OnCollisionExit2D(Collision2D col)
    {
        for (int i = 0; i < SkipContainWord.Length; i++)
        {
            if (col.gameObject.name.Contains(SkipContainWord[i]))
            {
                return;
            }
        }
        for (int i = 0; i < SkipGameObject.Length; i++)
        {
            if (col.gameObject == SkipGameObject[i])
            {
                return;
            }
        }
        Target.SendMessage("OnCollisionExit2D", col);
    }
}
