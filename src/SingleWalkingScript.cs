/*
 * Moves a UI character around a loop of four waypoints. Setup stores the waypoints and employee,
 * then SetupChar loads and reorders the front and rear walking frames and restarts two Invoke
 * loops. char00_move tweens to the next waypoint over a time set by distance, then waits a random
 * 1 to 5 s before the next leg. char00_action runs every 0.2 s and picks a frame from the flags
 * that char00_move sets: isMoving, isFront and isFaceLeft.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SingleWalkingScript : MonoBehaviour {

    public ImageTextLinker2D ITL;

    /// <summary>
    /// Only key 0 is ever used in these dictionaries.
    /// </summary>
    private Dictionary <int,Sprite[]> sprite_dic = new Dictionary<int,Sprite[]>();
	private Dictionary <int,Sprite[]> sprite_dic_back = new Dictionary<int,Sprite[]>();

    private int dataIndex;
    private DataObject.UserEmployee waitingChar;
    /// <summary>
    /// At least four points are required, because nowPos cycles 0, 1, 2, 3, 0.
    /// </summary>
    private RectTransform[] walkPoint;
    private int nowPos = 0;
    private bool isFront;
    private bool isFaceLeft = false;
    private bool isMoving = false;
    private int walkCount = 0;
    private int TweenKey;
    private RectTransform rect;

	void Awake(){
		rect = this.gameObject.GetComponent<RectTransform> ();
	}

	public void Setup(int _dataIndex,DataObject.UserEmployee _waitingChar,RectTransform[] _walkPoint)
	{
        walkPoint = _walkPoint;
        dataIndex = _dataIndex;
        waitingChar = _waitingChar;
        SetupChar();
	}

    public void SetupChar()
    {
        sprite_dic.Clear();
		sprite_dic_back.Clear ();
        Debug.Log("_id ==== " + waitingChar.getEmployeeID());
        // Employees whose rarity is not NORMAL load folders by employee ID. NORMAL ones load by
        // common face ID.
        string strFilePath = "Melsatix/CharImage/Staff_" + waitingChar.getEmployeeID().ToString();
        if (waitingChar.getEmployeeRarity() == DataObject.EmployeeRarity.NORMAL)
        {
            strFilePath = "Melsatix/MinionImage/minion_" + waitingChar.getEmployeeCommonFaceId().ToString();
        }

        //判斷機型為iOS
        if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
        {
            if (waitingChar.getEmployeeID() == 1)
            {
                // On iPhone, or when the iOS character mode is on, employee ID 1 loads this minion
                // folder instead.
                strFilePath = "Melsatix/MinionImage/minion_14";
            }
        }

		Object [] oa = Resources.LoadAll<Sprite> (strFilePath + "/WalkFront");
		Sprite [] sa = new Sprite[oa.Length];

		for (int i = 0; i < oa.Length; i++)
		{
			sa[i] = (Sprite) oa[i];
		}

        // This needs at least six front sprites. With six, the order becomes oa0, oa1, oa0, oa2,
        // oa3, oa0.
        sa[2] = (Sprite) oa[0];
		sa [3] = (Sprite)oa [2];
		sa [4] = (Sprite)oa [3];
		sa [5] = (Sprite)oa [0];

        if (sa.Length > 6)
        {
            sa[6] = (Sprite)oa[5];
        }

		oa = Resources.LoadAll<Sprite> (strFilePath + "/WalkRear");
		Sprite [] sa_back = new Sprite[oa.Length];

		for (int i = 0; i < oa.Length; i++)
		{
			sa_back[i] = (Sprite) oa[i];
		}
		// This needs at least six rear sprites, which become oa3, oa0, oa4, oa1, oa2, oa5.
		sa_back [0] = (Sprite)oa [3];
		sa_back [1] = (Sprite)oa [0];
		sa_back [2] = (Sprite)oa [4];
		sa_back [3] = (Sprite)oa [1];
		sa_back [4] = (Sprite)oa [2];
		sa_back [5] = (Sprite)oa [5];

        // This runs only when a seventh rear frame exists, and it then copies loaded sprite 3
        // into slot 6.
        if (sa_back.Length > 6)
        {
            sa_back[6] = (Sprite)oa[3];
        }
        // Add throws on a duplicate key, which is why both dictionaries are cleared at the top of
        // this method.
        sprite_dic.Add (0, sa);
        sprite_dic_back.Add (0, sa_back);
		// The old tween and both Invoke loops are stopped before restarting, so calling SetupChar
		// again never leaves two loops running.
		if(LeanTween.isTweening(TweenKey))
        {
            LeanTween.cancel(TweenKey);
        }

        if(IsInvoking("char00_action"))
        {
            CancelInvoke("char00_action");
        }
		char00_action ();

        if(IsInvoking("char00_move"))
        {
            CancelInvoke("char00_move");
        }
		char00_move ();

        // The character is snapped to walkPoint[0] after the move starts. nowPos is kept between
        // calls, so the first target follows whatever nowPos already was.
        rect.anchoredPosition3D = walkPoint[0].anchoredPosition3D + Vector3.zero;

	}
	void char00_move(){
        Vector3 targetPos = walkPoint[0].anchoredPosition3D;
        Debug.Log("HHHJJJJ");
		// For CCW 
		if (nowPos == 0) {
			targetPos = walkPoint [1].anchoredPosition3D + Vector3.zero;
			nowPos = 1;
		} else if (nowPos == 1) {
			targetPos = walkPoint [2].anchoredPosition3D + Vector3.zero;
			nowPos = 2;
		} else if (nowPos == 2) {
			targetPos = walkPoint [3].anchoredPosition3D + Vector3.zero;
			nowPos = 3;
		} else if (nowPos == 3) {
			targetPos = walkPoint [0].anchoredPosition3D + Vector3.zero;
			nowPos = 0;
		}
		// For CCW End
		Vector3 startPos = this.gameObject.transform.localPosition;
		isMoving = true;
		// An equal x counts as facing left. A target higher on screen switches to the rear frames.
		if (targetPos.x > startPos.x) {
			isFaceLeft = false;
		} else {
			isFaceLeft = true;
		}
		if (targetPos.y > startPos.y) {
			
			isFront = false;

		} else {

			isFront = true;
		}
		// Using sqrt
		float a;
		a = Mathf.Pow( Mathf.Abs(targetPos.x - startPos.x) ,2) + Mathf.Pow( Mathf.Abs(targetPos.y - startPos.y) ,2);
		a = Mathf.Sqrt (a);
		// The duration is 0.08 s per unit of distance. For example, dx 300 and dy 400 give 500
		// units, so the move takes 40 s.
		a = a * 0.08f;
        if(LeanTween.isTweening(TweenKey))
        {
            LeanTween.cancel(TweenKey);
        }

        TweenKey = LeanTween.move (rect, targetPos, a).setOnComplete (() => {
			isMoving = false;
            if(IsInvoking("char00_move"))
            {
                CancelInvoke("char00_move");
            }
			// isMoving is now false, so char00_action shows the idle frame 0 until this random
			// pause ends.
			Invoke ("char00_move", UnityEngine.Random.Range (1.0f, 5.0f));
		}).id;
	}

	void char00_action(){
        if(isFaceLeft)
        {
            rect.localScale = new Vector2(-0.8f, 0.8f);
            // rect.transform is the same object as rect, so this later assignment sets the scale.
            // An x of −0.5 mirrors the sprite.
            rect.transform.localScale = new Vector2(-0.5f, 0.5f);
        }
        else
        {
            rect.localScale = new Vector2(0.8f, 0.8f);
            rect.transform.localScale = new Vector2(0.5f, 0.5f);
        }

		if (isFront) {
			if (isMoving) {
				ITL.ChangeSpriteWithSize (0, sprite_dic [0] [walkCount]);
			} else {
				ITL.ChangeSpriteWithSize (0, sprite_dic [0] [0]);
			}
		} else {
			if (isMoving) {
				// The rear frames use a modulo because walkCount is bounded by the front array's
				// length, not the rear one's.
				ITL.ChangeSpriteWithSize (0, sprite_dic_back [0] [walkCount % sprite_dic_back [0].Length]);
			} else {
				ITL.ChangeSpriteWithSize (0, sprite_dic_back [0] [0]);
			}
		}
		// plus
		walkCount++;
		// walkCount wraps to 1, not 0, so the walking cycle skips frame 0. With six front frames
		// the sequence is 0, 1 to 5, then 1 to 5 again.
		walkCount = walkCount >= sprite_dic [0].Length ? 1 : walkCount;
        if(IsInvoking("char00_action"))
        {
            CancelInvoke("char00_action");
        }
		Invoke ("char00_action", 0.2f);
	}
}
