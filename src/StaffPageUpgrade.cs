/*
 * Plays a three-stage level-up animation for one employee card and then runs a caller-supplied
 * callback. Setup records the employee's four ability values, raises the cached employee's level
 * by one and keeps the change in each ability as a growth value. It then starts the chain of
 * steps: a light fade, then a card bounce, then the growth display. Each stage is linked to the
 * next by tween completion callbacks, and the up_1..up_3 flags record which stages are done.
 * SpeedUp reads those flags to skip ahead or to close.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using AssemblyCSharp;
using System;
public class StaffPageUpgrade : MonoBehaviour
{
    public ParticleSystem UpgradeParticle_1;
    public ParticleSystem UpgradeParticle_2;
    public Text nameText;
    public Text levelText;
    public Image C_Bar;
    public Image P_Bar;
    public Image F_Bar;
    public Image S_Bar;
    public Image C_Bar_Up;
    public Image P_Bar_Up;
    public Image F_Bar_Up;
    public Image S_Bar_Up;
    public GameObject C_Counting_Obj;
    public GameObject P_Counting_Obj;
    public GameObject F_Counting_Obj;
    public GameObject S_Counting_Obj;
    public SelfTextCountingLabel C_Counting;
    public SelfTextCountingLabel P_Counting;
    public SelfTextCountingLabel F_Counting;
    public SelfTextCountingLabel S_Counting;
    public Image EmployeeIcon;
    private int iconPointer;
    public GameObject CardBox;
    public Image[] CardBox_Light;
    public GameObject[] RarityPart;
    private UserEmployee cacheUE;
    private Sprite[] bodyAction;
    /// <summary>
    /// Change in each ability across the level increment in Setup; shown as counters and as fill on
    /// the *_Bar_Up images.
    /// </summary>
    private ObscuredDouble C_Growth;
    private ObscuredDouble S_Growth;
    private ObscuredDouble F_Growth;
    private ObscuredDouble P_Growth;
    private Action callback;
    private ObscuredBool canClose;
    /// <summary>
    /// Stage flags: up_1 is set once the light fade is done, up_2 once the bounce is done, and up_3
    /// once the callback has been invoked; Setup resets all three.
    /// </summary>
    private ObscuredBool up_1;
    private ObscuredBool up_2;
    private ObscuredBool up_3;
    public StaffPageUpgrade()
    {
        this.canClose = false;
        this.up_1 = false;
        this.up_2 = false;
        this.up_3 = false;
    }
    private void OnDestroy()
    {
        this.cacheUE = null;
        this.callback = null;
    }
    /// <summary>
    /// Resets counters, flags and overlays so a reused panel starts clean, then starts stage 1; the
    /// callback is stored for the final stage.
    /// </summary>
    public void Setup(UserEmployee ue, Action _CallBack)
    {
        this.callback = _CallBack;
        StaticHelper.addUserSettingMapValue(1401, 1.0);
        this.C_Counting.AssignValue(0.0);
        this.P_Counting.AssignValue(0.0);
        this.F_Counting.AssignValue(0.0);
        this.S_Counting.AssignValue(0.0);
        this.up_1 = false;
        this.up_2 = false;
        this.up_3 = false;
        this.canClose = false;
        this.levelText.color = new Color(1f, 1f, 1f);
        // Base bar width is 360 times ability/10, capped at 80%: ability 5 gives 180, ability 9
        // gives 288.
        this.C_Bar.GetComponent<RectTransform>().sizeDelta = new Vector2(360f * Mathf.Min(0.8f, (float)ue.getEmployeeAbilityCharisma() / 10f), this.C_Bar.GetComponent<RectTransform>().sizeDelta.y);
        this.F_Bar.GetComponent<RectTransform>().sizeDelta = new Vector2(360f * Mathf.Min(0.8f, (float)ue.getEmployeeAbilityFame() / 10f), this.F_Bar.GetComponent<RectTransform>().sizeDelta.y);
        this.P_Bar.GetComponent<RectTransform>().sizeDelta = new Vector2(360f * Mathf.Min(0.8f, (float)ue.getEmployeeAbilityProfitability() / 10f), this.P_Bar.GetComponent<RectTransform>().sizeDelta.y);
        this.S_Bar.GetComponent<RectTransform>().sizeDelta = new Vector2(360f * Mathf.Min(0.8f, (float)ue.getEmployeeAbilitySpeed() / 10f), this.S_Bar.GetComponent<RectTransform>().sizeDelta.y);
        this.C_Growth = 0.0;
        this.F_Growth = 0.0;
        this.P_Growth = 0.0;
        this.S_Growth = 0.0;
        // Abilities are read from the profile's entry before the level change and subtracted from
        // the values after it, so each growth is the difference; a stat that does not change gives
        // 0, and its counter object stays hidden.
        UserEmployee userEmployee = StaticHelper.GetUserProfile().getUserEmployeeMap()[ue.getEmployeeID()];
        this.C_Growth = userEmployee.getEmployeeAbilityCharisma();
        this.F_Growth = userEmployee.getEmployeeAbilityFame();
        this.P_Growth = userEmployee.getEmployeeAbilityProfitability();
        this.S_Growth = userEmployee.getEmployeeAbilitySpeed();
        this.C_Bar_Up.fillAmount = 0f;
        this.F_Bar_Up.fillAmount = 0f;
        this.P_Bar_Up.fillAmount = 0f;
        this.S_Bar_Up.fillAmount = 0f;
        this.nameText.text = GameText.getInstance().GetEmployeeName((int)ue.getEmployeeID());
        LeanTween.alpha(this.CardBox_Light[0].GetComponent<RectTransform>(), 0f, 0f);
        LeanTween.alpha(this.CardBox_Light[1].GetComponent<RectTransform>(), 0f, 0f);
        LeanTween.alpha(this.CardBox_Light[2].GetComponent<RectTransform>(), 0f, 0f);
        this.cacheUE = ue;
        this.SetCharacter();
        // The level is raised here, so the label below shows the old level (new minus one) until
        // stage 3 shows the new one.
        this.cacheUE.setEmployeeLevel((int)this.cacheUE.getEmployeeLevel() + 1);
        this.levelText.text = "Level " + ((int)this.cacheUE.getEmployeeLevel() - 1);
        this.C_Growth = userEmployee.getEmployeeAbilityCharisma() - this.C_Growth;
        this.S_Growth = userEmployee.getEmployeeAbilitySpeed() - this.S_Growth;
        this.F_Growth = userEmployee.getEmployeeAbilityFame() - this.F_Growth;
        this.P_Growth = userEmployee.getEmployeeAbilityProfitability() - this.P_Growth;
        this.C_Counting_Obj.SetActive(this.C_Growth > 0.0);
        this.P_Counting_Obj.SetActive(this.P_Growth > 0.0);
        this.F_Counting_Obj.SetActive(this.F_Growth > 0.0);
        this.S_Counting_Obj.SetActive(this.S_Growth > 0.0);
        for (int i = 0; i < this.RarityPart.Length; i++)
        {
            this.RarityPart[i].SetActive(false);
        }
        // Rarity is 1-based: rarity 1 turns on RarityPart[0].
        this.RarityPart[(int)ue.getEmployeeRarity() - 1].SetActive(true);
        this.UpgradeStep_1();
    }
    private void UpgradeStep_1()
    {
        this.UpgradeParticle_1.Play();
        if (!this.up_1)
        {
            LeanTween.alpha(this.CardBox_Light[0].GetComponent<RectTransform>(), 1f, 1.2f);
            LeanTween.alpha(this.CardBox_Light[1].GetComponent<RectTransform>(), 1f, 1.2f);
            // Only the third fade carries the completion callback; all three share the 1.2 s
            // duration, so they finish together.
            LeanTween.alpha(this.CardBox_Light[2].GetComponent<RectTransform>(), 1f, 1.2f).setOnComplete(delegate
            {
                this.up_1 = true;
                this.UpgradeStep_2();
            });
        }
    }
    private void UpgradeStep_2()
    {
        LeanTween.alpha(this.CardBox_Light[0].GetComponent<RectTransform>(), 0f, 0.2f);
        LeanTween.alpha(this.CardBox_Light[1].GetComponent<RectTransform>(), 0f, 0.2f);
        LeanTween.alpha(this.CardBox_Light[2].GetComponent<RectTransform>(), 0f, 0.2f);
        this.UpgradeParticle_2.Play();
        if (!this.up_2)
        {
            // Scales the card up to 1.4 over 0.18 s and back to 1.1 over 0.08 s; up_2 is set only
            // after both parts finish.
            LeanTween.scale(this.CardBox, new Vector3(1.4f, 1.4f, 1.4f), 0.18f).setOnComplete(delegate
            {
                LeanTween.scale(this.CardBox, new Vector3(1.1f, 1.1f, 1.1f), 0.08f).setOnComplete(delegate
                {
                    this.up_2 = true;
                    this.UpgradeStep_3();
                });
            });
        }
    }
    private void UpgradeStep_3()
    {
        this.levelText.text = "Level " + this.cacheUE.getEmployeeLevel();
        this.levelText.color = new Color(0.18431373f, 0.9372549f, 0.21176471f);
        UserEmployee userEmployee = EmployeeDatabase.getInstance().calEmployeeAbility(this.cacheUE, (int)this.cacheUE.getEmployeeLevel());
        UserEmployee previousLevelEmployee = EmployeeDatabase.getInstance().calEmployeeAbility(this.cacheUE, (int)this.cacheUE.getEmployeeLevel() - 1);
        this.C_Counting.AssignValue(this.C_Growth);
        this.P_Counting.AssignValue(this.P_Growth);
        this.F_Counting.AssignValue(this.F_Growth);
        this.S_Counting.AssignValue(this.S_Growth);
        // Overlay fill is growth/10: a growth of 1.5 fills 0.15 of the bar.
        this.C_Bar_Up.fillAmount = (float)this.C_Growth / 10f;
        this.F_Bar_Up.fillAmount = (float)this.F_Growth / 10f;
        this.P_Bar_Up.fillAmount = (float)this.P_Growth / 10f;
        this.S_Bar_Up.fillAmount = (float)this.S_Growth / 10f;
        if (!this.up_3)
        {
            // The callback waits 2 s and checks up_3 again inside the delegate, so a SpeedUp that
            // already invoked the callback stops a second call.
            StaticHelper.DispatchAfter(this, delegate
            {
                if (!this.up_3)
                {
                    this.up_3 = true;
                    this.callback.Invoke();
                }
            }, 2f);
        }
    }
    private void SetCharacter()
    {
        this.bodyAction = MovingCharHelper.GetInstance().GetChacterMove_BodyFront(this.cacheUE);
        this.iconPointer = 0;
        // Cancels any KeepWalking loop that is already scheduled, so a repeat Setup does not run
        // two sprite loops.
        base.CancelInvoke("KeepWalking");
        this.KeepWalking();
    }
    private void KeepWalking()
    {
        this.EmployeeIcon.sprite = this.bodyAction[this.iconPointer];
        this.EmployeeIcon.SetNativeSize();
        this.EmployeeIcon.transform.localScale = new Vector3(2.6f, 2.6f, 2.6f);
        this.iconPointer++;
        // Wraps to 1, not 0, so frame 0 shows only on the first call: with 4 frames the order is
        // 0,1,2,3,1,2,3…
        this.iconPointer = (this.iconPointer >= this.bodyAction.Length) ? 1 : this.iconPointer;
        base.Invoke("KeepWalking", 0.15f);
    }
    private void CountingExp()
    {
    }
    /// <summary>
    /// Each tap moves the sequence one stage forward: during the fade it jumps to the bounce; after
    /// the bounce it shows the final values at once and calls back after 0.5 s; once all stages are
    /// done it calls back at once.
    /// </summary>
    public void SpeedUp()
    {
        if (!this.up_1)
        {
            LeanTween.cancel(this.CardBox_Light[0].gameObject);
            LeanTween.cancel(this.CardBox_Light[1].gameObject);
            LeanTween.cancel(this.CardBox_Light[2].gameObject);
            LeanTween.alpha(this.CardBox_Light[0].GetComponent<RectTransform>(), 0f, 0f);
            LeanTween.alpha(this.CardBox_Light[1].GetComponent<RectTransform>(), 0f, 0f);
            LeanTween.alpha(this.CardBox_Light[2].GetComponent<RectTransform>(), 0f, 0f);
            this.up_1 = true;
            this.UpgradeStep_2();
        }
        // This case copies the display work of UpgradeStep_3, so changes to that step should be
        // made here as well.
        if (!this.up_3 && this.up_2)
        {
            LeanTween.alpha(this.CardBox_Light[0].GetComponent<RectTransform>(), 0f, 0f);
            LeanTween.alpha(this.CardBox_Light[1].GetComponent<RectTransform>(), 0f, 0f);
            LeanTween.alpha(this.CardBox_Light[2].GetComponent<RectTransform>(), 0f, 0f);
            this.levelText.text = "Level " + this.cacheUE.getEmployeeLevel();
            this.levelText.color = new Color(0.18431373f, 0.9372549f, 0.21176471f);
            this.C_Counting.AssignValue(this.C_Growth);
            this.P_Counting.AssignValue(this.P_Growth);
            this.F_Counting.AssignValue(this.F_Growth);
            this.S_Counting.AssignValue(this.S_Growth);
            this.C_Bar_Up.fillAmount = (float)this.C_Growth / 10f;
            this.F_Bar_Up.fillAmount = (float)this.F_Growth / 10f;
            this.P_Bar_Up.fillAmount = (float)this.P_Growth / 10f;
            this.S_Bar_Up.fillAmount = (float)this.S_Growth / 10f;
            StaticHelper.DispatchAfter(this, delegate
            {
                if (!this.up_3)
                {
                    this.up_3 = true;
                    this.callback.Invoke();
                }
            }, 0.5f);
        }
        if (this.up_3 && this.up_2 && this.up_1)
        {
            this.callback.Invoke();
        }
    }
}
