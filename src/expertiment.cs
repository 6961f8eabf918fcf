/*
 * Draws a column of 50-pixel IMGUI test buttons that edit or log user data. F1 calls
 * PopUpBoxScript.CallParentCare with a callback that logs, F2 sets every shop room's money pool to
 * 5000 and then resets the tower floor outlook, F3 sets friend points and diamonds to 2000, and F5
 * logs each employee entry.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class expertiment : MonoBehaviour {

    public GameObject helper;
    public SpeechTyper speechTyper;
    public Animation _ani;

    public bool switch1;
    public bool switch2;
    public Transform target;

    bool clickReturn;

    int count = 2;

    void Start()
    {
    }


    void Update () {
    }

    void OnGUI(){



        // When clickReturn is set, no buttons are drawn at all.
        if (clickReturn)
        {
            return;
        }

        // OnGUI runs for several events per frame, but GUI.Button returns true only for the click,
        // so each action runs once per press.
        if(GUI.Button(new Rect(10, 10, 50, 50), "F1"))
        {
            PopUpBoxScript.CallParentCare(()=>{
                Debug.Log("PPAP");
            });
        }

        if (GUI.Button(new Rect(10, 60, 50, 50), "F2"))
        {

            DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();


            foreach (DataObject.UserShopRoom room in userProfile.getUserShopRoomMap().Values)
            {
                room.setUserShopRoomMoneyPool((ObscuredDouble)5000.0);
            }
            TowerFloorScript.GetInstance().ResetOutlook();
        }

        if (GUI.Button(new Rect(10, 110, 50, 50), "F3"))
        {
            DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

            userProfile.setUserFriendPts((ObscuredDouble)2000.0);
            userProfile.setUserDiamond((ObscuredDouble)2000.0);

            // Here the profile is written back through UpdateUserProfile; F2 makes no such call
            // after changing the rooms.
            StaticHelper.UpdateUserProfile(userProfile);
        }

        if (GUI.Button(new Rect(10, 160, 50, 50), "F4"))
        {
        }

        if (GUI.Button(new Rect(10, 210, 50, 50), "F5"))
        {

            DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

            foreach (var item in userProfile.getUserEmployeeMap())
            {
                Debug.Log(item.Key + "    " + item.Value.getEmployeeID());
            }
        }
    }

    void testSeed(){

        // With seed 123, the first four Range(1, 100) results repeat on every run, each in 1..99
        // because the int maximum is exclusive; reseeding from the clock ticks then gives varying
        // values.
        UnityEngine.Random.seed = 123;
        Debug.Log(UnityEngine.Random.Range(1, 100));

        Debug.Log(UnityEngine.Random.Range(1, 100));

        Debug.Log(UnityEngine.Random.Range(1, 100));

        Debug.Log(UnityEngine.Random.Range(1, 100));


        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        Debug.Log(UnityEngine.Random.Range(1, 100));

        Debug.Log(UnityEngine.Random.Range(1, 100));

        Debug.Log(UnityEngine.Random.Range(1, 100));

        Debug.Log(UnityEngine.Random.Range(1, 100));
    }


    void makeCoin(){
    }
}
