using UnityEngine;

public class ScreenAutoScaler : MonoBehaviour
{
    /// <summary>
    /// Script_Call does no automatic scaling, so another script must call ScaleTheObject.
    /// </summary>
    public enum StartType { Awake = 1, Start = 2, Script_Call = 3, Delay = 4 }
    public StartType TheStartType = StartType.Awake;

    Vector3 orgScale ;
    Vector3 newScale  ;
    public float DelayTime = 0f;

    void Awake() {
        if(TheStartType == StartType.Awake){
            ScaleTheObject();
        }else if(TheStartType == StartType.Delay){
            // A string Invoke, so the method name must stay ScaleTheObject.
            Invoke("ScaleTheObject",DelayTime);
        }
    }

	// Use this for initialization
	void Start () {
        if (TheStartType == StartType.Start) {
            ScaleTheObject();
        }
	}
	
    public void ScaleTheObject() {
        // Target dimensions resolution:width equivalent
        Vector2 target = new Vector2(1334, 750);
        // get TARGET DIMENSIONS
        Vector2 dimension = new Vector2(Screen.width, Screen.height);
        // get TARGET ratio by converting resolution in equivalent float aspect ratio
        float ratio1 = (float)target.x / target.y;

        // get CURRENT ratio in same process
        float ratio2 = (float)dimension.x / dimension.y;

        // compute SCALE VALUES
        float Yscale = (float)(ratio2 / ratio1);

        orgScale = GetComponent<RectTransform>().localScale + Vector3.zero;
        newScale = new Vector3(orgScale.x * Yscale, orgScale.y * Yscale , 1);
        GetComponent<RectTransform>().localScale  = newScale + Vector3.zero;

    }

    /// <summary>
    /// Zero until ScaleTheObject has run.
    /// </summary>
    public Vector3 GetNewScale() {
        return newScale;
    }

}
