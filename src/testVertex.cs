/*
 * Hooks the sibling Text component's dirty-vertices callback in Awake, so move runs and logs a
 * line whenever that text's mesh is marked for rebuilding.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class testVertex : MonoBehaviour
{
    public Text t;
    private RectTransform t_rt;

    public testVertex()
    {
    }

    private void Awake()
    {
        t = this.GetComponent<Text>();
        t_rt = this.GetComponent<RectTransform>();
        t.RegisterDirtyVerticesCallback(() => { this.move(); });
    }

    public void move()
    {
        Debug.Log("LL");
    }

}
