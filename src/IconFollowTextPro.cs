/*
 * Places an icon beside a TextMeshProUGUI with the same math as IconFollowText, but recomputes it
 * every frame in Update instead of on layout changes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class IconFollowTextPro : MonoBehaviour
{
    TextMeshProUGUI t;
    RectTransform t_rt;

    public RectTransform Icon;
    public pos position;
    public float spacing;
    public enum pos
    {
        left, right
    }
    // Use this for initialization
    void Awake()
    {
        t = GetComponent<TextMeshProUGUI>();
        t_rt = GetComponent<RectTransform>();

    }

    void Update()
    {
        move();
    }

    public void move()
    {
        float x = 0;
        if (position == pos.left)
        {
            // With left the offset is subtracted: preferredWidth 100, spacing 5 and icon 20 put
            // the icon 40 units to the left.
            x = t_rt.anchoredPosition3D.x - ((t.preferredWidth / 2 * 0.5f) + spacing + Icon.sizeDelta.x / 2);
        }
        else if (position == pos.right)
        {
            x = t_rt.anchoredPosition3D.x + ((t.preferredWidth / 2 * 0.5f) + spacing + Icon.sizeDelta.x / 2);
        }

        // Only x is offset; the icon copies the text's anchored y and gets z 0 on either side.
        Icon.anchoredPosition3D = new Vector3(x, t_rt.anchoredPosition3D.y, 0);
    }
}
