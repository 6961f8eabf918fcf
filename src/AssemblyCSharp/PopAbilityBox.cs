/*
 * Shows a popup with one employee's skill. ShowAbility finds the employee in EmployeeDatabase and
 * reads the skill entry by ID. When the entry has a nonzero combo ID, it fills in the name,
 * description, Roman-numeral level and icon, then fades the box in. Exit fades the box out and
 * removes the popup after the fade ends.
 */
using System.Resources;
using UnityEngine;
using UnityEngine.UI;

using AssemblyCSharp;

namespace AssemblyCSharp 
{
  public class PopAbilityBox : MonoBehaviour {

    public CanvasGroup descBox;
    public Text abilityDesc;
    public Text abilityName;
    public Text abilityLv;
    public Image abilityIcon;

    public void ShowAbility(int employee, int skillID)
    {
      var emp = EmployeeDatabase.getInstance().GetEmployeeMap()[employee];

      if (emp.getEmployeeSkillMap().ContainsKey(skillID)) {
        SoundFXManager.GetInstance().PlayPopUpCute();

        var cmb = emp.getEmployeeSkillMap()[skillID];
        // If the entry is null or its combo ID is 0, the box stays inactive and unfilled, and only
        // the pop sounds play.
        if (cmb != null && cmb.getGameComboId() != 0) {
          SoundFXManager.GetInstance().PlayPopUpCute();

          descBox.gameObject.SetActive(true);
          abilityName.text = cmb.getGameComboName();
          abilityDesc.text = cmb.getGameComboDesc();
          LeanTween.alphaCanvas(descBox, 1f, 0.4f).setFrom(0f);

          abilityLv.text = MelsatixUtils.NumberToRoman_Skill(cmb.getGameComboSubType());
          // Skill icon sprites are indexed from zero and combo types start at 1, so combo type 3
          // uses sprite 2.
          abilityIcon.sprite = SpriteChooserHelper.GetInstance ().getSC (SpriteChooserID.SkillIconSC).GetSprite (cmb.getGameComboType()-1);
        }
      }
      SoundFXManager.GetInstance().PlayPopUpCute();
    }   
    public void Exit()
    {
      // Cancels any fade still running on the box first, so an unfinished fade-in cannot conflict
      // with the fade-out.
      LeanTween.cancel (descBox.gameObject);
      LeanTween.alphaCanvas (descBox, 0f, 0.4f)
        .setOnComplete (()=>{
          PopUpBoxScript.KillSkillAbilityBox ();
          Destroy (gameObject);
        });
      SoundFXManager.GetInstance ().PlayPopExit ();
    }
  }
}
