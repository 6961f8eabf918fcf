/*
 * Repeatedly slides one of five random lines across the bar. Each pass starts the text off-screen
 * left, tweens it to the mirrored position on the right, and schedules the next pass half a second
 * after the tween ends.
 */
using UnityEngine;
using TMPro;
using AssemblyCSharp;

using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class newsBar : MonoBehaviour {
	public TextMeshProUGUI news;
	private RectTransform news_rt;

    string[] s = new string[5];

    void Awake() {
        init();
    }

    void Start() {
        makeNews();
    }

    void init() {
        news_rt = news.gameObject.GetComponent<RectTransform>();

        s[0] = "Hello";
        s[1] = "Today is a sunny day";
        s[2] = "Earn many hold many";
        s[3] = "hey yeah";
        s[4] = "kkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkkk";
    }

    void makeNews() {

        int ran = Random.Range(0, 5);
        news.text = s[ran];

        float time = 3f;

        float factor = 1f;
        // 3 s per 442.5 units of half-width plus 375, so a 200-wide text takes 3 * 475 / 442.5 ≈
        // 3.2 s.
        float wayLong = time * ((news.preferredWidth * factor/2f + 375f) / 442.5f);

        news_rt.anchoredPosition3D = new Vector3(-(news.preferredWidth * factor / 2f + 375f + 100f), news_rt.anchoredPosition3D.y, 0);
        LeanTween.moveX(news_rt, (news.preferredWidth * factor / 2f + 375f + 100f), wayLong);
        Invoke("makeNews", wayLong + 0.5f);
    }
	
}
