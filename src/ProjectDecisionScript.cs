/*
 * Runs the entrance of a project decision panel and fills it from a project, its missions and a
 * matching list of employees. Setup stores the data and slides the panel up from below. When that
 * tween ends, Opening drops the house icon in with a squash and bounce while its shadow shrinks to
 * normal size. dataInput writes the texts and must follow Setup, because it reads the stored
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;

public class ProjectDecisionScript : MonoBehaviour {

    public RectTransform Movable;
    public TextInputter TI;
    public GameObject[] Advice;
    public SpriteChooser[] Grade;
    public RectTransform houseIcon;
    public RectTransform shadow;
    private UserProject casheProject;
    private List<UserProgressMission> casheDecision;
    private List<UserEmployee> casheEmplyee;
    

    void Awake()
    {
        this.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
    }

    void Start()
    {
        
    }

    public void test()
    {
        // Uses the same start poses and tweens as Setup, but stores no data.
        this.houseIcon.anchoredPosition3D = new Vector3(0, 1000, 0);
        this.shadow.localScale = new Vector3(2, 2, 1);
        this.Movable.anchoredPosition3D = new Vector3(0, -2000, 0);
        LeanTween.moveY(this.Movable, 0f, 0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => { this.Opening(); });
    }
    
    public void Setup(UserProject _up, List<UserProgressMission> _list ,List<UserEmployee> _elist)
    {
        this.casheProject = _up;

        this.casheDecision = _list;
        this.casheEmplyee = _elist;
        // Start poses: the icon sits 1000 above its rest spot, the shadow is at double size and
        // the panel is 2000 below.
        this.houseIcon.anchoredPosition3D = new Vector3(0, 1000, 0);
        this.shadow.localScale = new Vector3(2, 2, 1);
        this.Movable.anchoredPosition3D = new Vector3(0, -2000, 0);
        LeanTween.moveY(this.Movable, 0f, 0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => { this.Opening(); });
    }


    void Opening()
    {
        this.GetComponent<Canvas>().overrideSorting = true;
       
        // After the 0.6 s drop, the icon squashes to 1.5 by 0.6 and dips 50 units. From 0.31 s it
        // returns to normal scale and height.
        LeanTween.moveY(this.houseIcon, 0, 0.6f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=> {
            LeanTween.scale(this.houseIcon,new Vector3(1.5f,0.6f,1), 0.3f).setEase(LeanTweenType.easeOutCubic);
            LeanTween.scale(this.houseIcon, new Vector3(1f, 1f,1), 0.3f).setEase(LeanTweenType.easeOutCubic).setDelay(0.31f);
            LeanTween.moveY(this.houseIcon, -50, 0.3f).setEase(LeanTweenType.easeOutCubic);
            LeanTween.moveY(this.houseIcon, 0, 0.3f).setEase(LeanTweenType.easeOutCubic).setDelay(0.31f);
        });
        // The shadow shrinks from 2 to 1 over 0.7 s, alongside the icon's fall.
        LeanTween.scale(this.shadow, Vector3.one, 0.7f).setEase(LeanTweenType.easeInCubic);

    }

    public void Exit()
    {
        PopUpBoxScript.KillProjectDecision();
    }

    public void ChooseDecision(int id)
    {

    }

    public void GiveUp()
    {
        this.Exit();
    }

    public void dataInput()
    {
        string _s = this.casheProject.getUserProjectName();
        TI.PutText(0, _s);
        TI.PutText(1, ""+20+"%");
        this.Grade[0].ChangeSprite(0);
        this.Grade[1].ChangeSprite(0);
        // Advice and casheEmplyee are read at the same index, so both need at least as many
        // entries as casheDecision.
        for (int i = 0; i < casheDecision.Count; i++)
        {
            TextInputter _ti = (TextInputter)this.Advice[i].GetComponent("TextInputter");
            SpriteChooser _sc= (SpriteChooser)this.Advice[i].GetComponent("SpriteChooser");

            _s = "LV." + ((int)casheEmplyee[i].getEmployeeLevel()).ToString() + " " + GameText.getInstance().GetEmployeeName((int)casheEmplyee[i].getEmployeeID());
            _ti.PutText(0, _s);

			// The text key is 330000 plus the mission type, so type 2 reads key 330002; its <NUM>
			// placeholder is replaced by the mission goal.
			_s = GameText.getInstance().langMap[330000 + (int)casheDecision[i].getUserMissionType()].Replace("<NUM>",casheDecision[i].getUserMissionGoal().ToString());
            _ti.PutText(1, _s);
            _ti.PutText(2, (double)casheDecision[i].getUserMissionPrizeAmount());
            double _score = ((double)casheDecision[i].getUserMissionGoal());
            // The goal is shown again as a whole-number percentage after the text under key
            // 100030.
            _ti.PutText(3,GameText.getInstance().langMap[100030] + " " + ((int)_score)+"%");
        }
    }

    void timeInput()
    {
        TI.PutText(1, ""+20 + "%");
        // Reschedules itself, so once called it rewrites the text every 0.98 s.
        Invoke("timeInput", 0.98f);
    }
}
