/*
 * Plays a looping front-facing walk cycle on a two-part UI figure. Setup fills the per-frame head
 * offsets and loads the body frames from Resources for one employee. SwitchOn shows a frame and
 * reschedules itself with Invoke every 0.15 seconds, and SwitchOff cancels the pending call. Each
 * tick swaps the Body sprite, resizing it to keep its pixel scale, and moves Head to the offset at
 * the same frame index. Setup must run before SwitchOn, because walking reads bodyAction.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharRepeatWalking : MonoBehaviour
{
    public UnityEngine.UI.Image Head;
    public UnityEngine.UI.Image Body;

    int characterId;

    float speedRatio;

    /// <summary>
    /// Head offsets per walk frame, indexed the same way as bodyAction, so bodyAction can hold at
    /// most seven frames.
    /// </summary>
    Vector3[] headPos = new Vector3[7];
    private Sprite[] bodyAction;
    int walkCount = 0;
    // Use this for initialization
    void Start()
    {

    }

    //按照人物或怪物的ID，建立前端站姿對象
    public void Setup(int _characterId, float _speedRatio = 1)
    {
        characterId = _characterId;
        setHeadPos();
        dataInput();
    }

    //開始行走
    public void SwitchOn()
    {
        walking();
    }

    //關閉行走
    public void SwitchOff()
    {
        // walkCount is left as it is, so a later SwitchOn resumes from the frame where the cycle
        // stopped.
        if (IsInvoking("walking"))
            CancelInvoke("walking");
    }


    void dataInput()
    {
        string charName = getNameById(1);
        // An id of 0 is treated as 1 before the employee lookup.
        if (characterId == 0) { characterId = 1; }
        DataObject.UserEmployee userEmplpoyee = StaticHelper.GetUserProfile().getUserEmployeeMap()[characterId];

        string path = "Zorvan/CharImage/Staff_" + userEmplpoyee.getEmployeeID().ToString();

        // Rarity 1 replaces the staff folder with a minion folder chosen by the common face id;
        // the platform check below can still override it for employee 1.
        if ((int)userEmplpoyee.getEmployeeRarity() == 1)
        {
            path = "Zorvan/MinionImage/minion_" + userEmplpoyee.getEmployeeCommonFaceId().ToString();
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode == true)
        { //小小人變小了
            if ((int)userEmplpoyee.getEmployeeID() == 1)
            {
                path = "Zorvan/MinionImage/minion_14";
            }
        }
        object[] sprites = Resources.LoadAll<Sprite>(path + "/WalkFront");
        bodyAction = new Sprite[sprites.Length];
        for (int i = 0; i < sprites.Length; i++)
        {
            bodyAction[i] = (Sprite)sprites[i];
        }
        //C#自定義動畫順序

        bodyAction[2] = (Sprite)sprites[0];
        // Together with the line above, frames 2 to 5 become sprites 0, 2, 3 and 0, so the
        // WalkFront folder must hold at least six sprites; frame 6 is replaced only when a seventh
        // frame exists.
        bodyAction[3] = (Sprite)sprites[2];
        bodyAction[4] = (Sprite)sprites[3];
        bodyAction[5] = (Sprite)sprites[0];
        if (bodyAction.Length > 6) { bodyAction[6] = (Sprite)sprites[5]; }

    }

    //基本上身體會在最上方，頭部移動會干擾身體，透過摸的方式移動頭部試出來
    void setHeadPos()
    {
        headPos[0] = new Vector3(0.002f, 0.315f, 0f);
        headPos[1] = new Vector3(0f, 0.312f, 0f);
        headPos[2] = new Vector3(0.008f, 0.303f, 0f);
        headPos[3] = new Vector3(0f, 0.312f, 0f);
        headPos[4] = new Vector3(0.008f, 0.303f, 0f);
        headPos[5] = new Vector3(0.008f, 0.312f, 0f);
        headPos[6] = new Vector3(-4.8f, 0.303f, 0f); //小小人的參數很奇怪，負值認真的越走越偏
    }

    void walking()
    {
        // Cancelling first keeps a single pending call, even when SwitchOn runs while the cycle is
        // already going.
        if (IsInvoking("walking"))
            CancelInvoke("walking");

        ChangeSpriteWithSize_2D(walkCount);
        Head.gameObject.transform.localPosition = headPos[walkCount];
        walkCount++;
        // Frame 0 is shown only on the first pass because the wrap goes to 1, so six frames play
        // 0,1,2,3,4,5,1,2,...
        if (walkCount >= bodyAction.Length)
        {
            walkCount = 1;
        }

        Invoke("walking", 0.15f);

    }

    public  void ChangeSpriteWithSize_2D(int ID)
    {
        Sprite old_sprite = bodyAction[ID];

        Image currImage = Body;
        RectTransform rt = Body.GetComponent<RectTransform>();

        // Scales the current size by the ratio of the new sprite rect to the old one, which keeps
        // pixels per unit: a 100x200 sprite at sizeDelta 50x100, replaced by a 120x200 sprite,
        // becomes 60x100. Body must already hold a sprite.
        Vector2 differenceVec = new Vector2(old_sprite.rect.width / currImage.sprite.rect.width, old_sprite.rect.height / currImage.sprite.rect.height);
        rt.sizeDelta = new Vector2(rt.sizeDelta.x * differenceVec.x, rt.sizeDelta.y * differenceVec.y);
        Body.sprite = old_sprite;
    }

    string getNameById(int Id)
    {
        // Ids 1 to 7 map to fixed strings; any other id returns the same string as 1.
        switch (Id)
        {
            case 1:
                return "DonaldTrump";
            case 2:
                return "Hillary";
            case 3:
                return "BillGates";
            case 4:
                return "Arnold";
            case 5:
                return "MarkZ";
            case 6:
                return "SteveJobs";
            case 7:
                return "TomCruise";
            default:
                return "DonaldTrump";
        }
    }
}
