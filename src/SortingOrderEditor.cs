/*
 * Applies a chosen sortingOrder to this object's Renderer. For a TextMesh the assignment is set up
 * in Awake, and for a TextMeshPro in Start, each handed to StaticHelper.DispatchAfter with 0.1f.
 * In the editor, OnValidate applies it straight away when editorPreSet is on.
 */
using UnityEngine;

using TMPro;
using UnityEngine.UI;

public class SortingOrderEditor : MonoBehaviour {

    public int sortingOrder;
    public bool editorPreSet = false;

    void Awake()
    {
        if (gameObject.GetComponent<TextMesh>() != null)
        {
            StaticHelper.DispatchAfter(this, () =>
            {
                gameObject.GetComponent<Renderer>().sortingOrder = sortingOrder;

            }, 0.1f);
        }
    }

    // Use this for initialization
    void Start () {

        if (gameObject.GetComponent<TextMeshPro>() != null)
        {
            StaticHelper.DispatchAfter(this, () =>
            {
                gameObject.GetComponent<Renderer>().sortingOrder = sortingOrder;

            }, 0.1f);
        }
	}

    void OnValidate()
    {
        if (editorPreSet == true)
        {
            // All three branches set the same Renderer field; a plain MeshRenderer is handled only
            // here, not in Awake or Start.
            if (gameObject.GetComponent<TextMesh>() != null)
            {
                gameObject.GetComponent<Renderer>().sortingOrder = sortingOrder;
            }
            else if (gameObject.GetComponent<TextMeshPro>() != null)
            {
                gameObject.GetComponent<Renderer>().sortingOrder = sortingOrder;
            }
            else if (gameObject.GetComponent<MeshRenderer>() != null)
            {
                gameObject.GetComponent<Renderer>().sortingOrder = sortingOrder;
            }
        }
    }
}
