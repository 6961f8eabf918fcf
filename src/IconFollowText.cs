/*
 * Keeps an icon beside a UI Text on the chosen side, recomputing its position whenever the text's
 * layout becomes dirty.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class IconFollowText : MonoBehaviour {
    Text t;
    RectTransform t_rt;

    public RectTransform Icon;
    public pos position;
    public float spacing;
    public enum pos
    {
        left,right
    }
	// Use this for initialization
	void Awake () {
        t = GetComponent<Text>();
        t_rt = GetComponent<RectTransform>();
        t.RegisterDirtyLayoutCallback(() => {
            move();
        });
        
    }

    public void move()
    {
        float x = 0;
        if (position == pos.left)
        {
            // The offset is half the preferred width times 0.5, plus spacing, plus half the icon
            // width: width 200, spacing 10 and icon 40 give 80.
            x = t_rt.anchoredPosition3D.x - ((t.preferredWidth / 2 * 0.5f) + spacing + Icon.sizeDelta.x / 2);
        }
        else if (position == pos.right)
        {
            x = t_rt.anchoredPosition3D.x + ((t.preferredWidth / 2 * 0.5f) + spacing + Icon.sizeDelta.x / 2);
        }

        Icon.anchoredPosition3D = new Vector3(x, t_rt.anchoredPosition3D.y, 0);
    }
	
}
