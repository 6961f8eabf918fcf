/*
 * Shows queued floor messages in one Text by typing each in, holding it, erasing it, then starting
 * the next. AddCustMsg fills the queue through the static instance set in Awake. Chained Invoke
 * calls run typing, backing and ShowMsg in turn.
 */
using UnityEngine;
using System.Collections.Generic;

using AssemblyCSharp;

using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class newsBarII : MonoBehaviour {
    public Text msg;

    private static newsBarII instance;
    public static newsBarII GetInstance() {
        return instance;
    }



    private List<string> msg_list = new List<string>();
    private List<int> type_list = new List<int>();

    private string currentMsg;
    private int currentType;

    private int typeCount;

    float TIME_PER_MSG = 5f;
    float DISPLAY_TIME = 0.6f;

    void Awake() {
        instance = this;
    }

    void Start() {
        msg.text = string.Empty;
        ShowMsg();
    }

    public void Setup() {
    }

    public void AddCustMsg(int floor, string _the_msg, int type) {

        bool getIn = false;
        // Up to 8 queued messages are accepted. From 9 to 15, Random.Range(1,100) yields 1 to 99,
        // so 49 of 99 values admit the message. Above 15 it is dropped.
        if (msg_list.Count <= 8) {
            getIn = true;
        }
        else if (msg_list.Count >= 8 && msg_list.Count <= 15) {
            int gen = Random.Range(1,100);
            if (gen > 50) {
                getIn = true;
            }
        }


        if (getIn) {
            string newMsg;

            newMsg = floor.ToString() + "F: " + _the_msg;

            msg_list.Add(newMsg);
            type_list.Add(type);
        }
    }

    void ShowMsg() {
        if (msg_list.Count == 0) {
            // An empty queue shows a line of spaces so the loop keeps going.
            msg_list.Add("           ");
            type_list.Add(0);
        }

        currentMsg = msg_list[0];
        msg_list.RemoveAt(0);

        currentType = type_list[0];
        type_list.RemoveAt(0);

        typeWord();
    }

    void typeWord() {
        
        msg.text = string.Empty;
        typeCount = 0;

        typing();

        // Types 0, 1 and 2 give yellow, green and red; any other type keeps the previous colour.
        if (currentType == 0) {
            msg.color = Color.yellow;
        }
        else if (currentType == 1) {
            msg.color = Color.green;
        }
        else if (currentType == 2) {
            msg.color = Color.red;
        }
    }

    void backWord() {
        backing();
    }

    void typing() {

        // The next tick is scheduled first, so each character takes DISPLAY_TIME / length and the
        // whole message about 0.6 s; the last tick cancels it and holds the text for 5 s.
        Invoke("typing", DISPLAY_TIME / currentMsg.Length);

        char c = currentMsg.ToCharArray()[typeCount];
        string cString = c.ToString();
        // A backtick becomes a line break.
        if (c == '`') {
            cString = "\n";
        }

        msg.text += cString;

        typeCount += 1;
        if (typeCount >= currentMsg.ToCharArray().Length) {
            CancelInvoke("typing");
            Invoke("backWord", TIME_PER_MSG);

        }
    }

    void backing() {

        Invoke("backing", DISPLAY_TIME / currentMsg.Length);

        msg.text = msg.text.Remove(msg.text.Length - 1);

        if (msg.text.Length <= 0) {
            CancelInvoke("backing");
            Invoke("ShowMsg", 1);
        }
    }
}
