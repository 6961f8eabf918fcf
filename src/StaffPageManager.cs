using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DataObject;
using AssemblyCSharp;

/// <summary>
/// The staff list page, a scene singleton reused on every open. Setup lists every employee of the
/// profile in StaffPageEmployeeObject cells (unfound ones show as "???"); a cell's tap shows the
/// employee in the StaffPagePopUpInfo with its promote button, and a promotion is paid here and
/// played by StaffPageUpgrade.
/// </summary>
public class StaffPageManager : MonoBehaviour
{
	public RectTransform Movable;
	public RectTransform ScrollContent;
	public StaffPageEmployeeObject employeeClone;
	public StaffPagePopUpInfo popInfo;
	public StaffPageUpgrade upgradePart;

	/// <summary>
	/// The list runs sideways, this many cells to a column.
	/// </summary>
	private const int ROWS = 2;

	private List<StaffPageEmployeeObject> employeeList = new List<StaffPageEmployeeObject>();
	private bool isShowing;

	private static StaffPageManager instance;

	public static StaffPageManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		Movable.anchoredPosition = new Vector2(0f, -2000f);
	}

	/// <summary>
	/// Fills the cells from the profile in employee order, the clone's own place being the first
	/// slot and its size the step. The page slides in only when it is not showing yet, so a
	/// refresh while it is open (a staff draw from the gift box) keeps it in place.
	/// </summary>
	public void Setup()
	{
		employeeClone.gameObject.SetActive(false);
		Vector3 firstPos = employeeClone.transform.localPosition;
		Vector2 cellSize = employeeClone.GetComponent<RectTransform>().sizeDelta;
		int count = 0;
		foreach (UserEmployee ue in StaticHelper.GetUserProfile().getUserEmployeeMap().Values.OrderBy(e => (int)e.getEmployeeID()))
		{
			if (employeeList.Count <= count)
			{
				StaffPageEmployeeObject cell = Instantiate(employeeClone);
				cell.transform.SetParent(employeeClone.transform.parent);
				cell.transform.localScale = employeeClone.transform.localScale;
				cell.transform.localPosition = firstPos + new Vector3(cellSize.x * (count / ROWS), -cellSize.y * (count % ROWS), 0f);
				employeeList.Add(cell);
			}
			employeeList[count].gameObject.SetActive(true);
			employeeList[count].Setup(ue);
			count++;
		}
		for (int i = count; i < employeeList.Count; i++)
		{
			employeeList[i].gameObject.SetActive(false);
		}
		ScrollContent.sizeDelta = new Vector2(cellSize.x * ((count + ROWS - 1) / ROWS), ScrollContent.sizeDelta.y);
		if (!isShowing)
		{
			isShowing = true;
			LeanTween.moveY(Movable, 0f, 0.6f).setEase(LeanTweenType.easeOutCubic);
		}
	}

	public void MoveOutCenter()
	{
		isShowing = false;
		LeanTween.moveY(Movable, -2000f, 0.6f).setEase(LeanTweenType.easeInCubic);
		SoundFXManager.GetInstance().PlayMenuExitLoad();
	}

	/// <summary>
	/// The plain info view with background, close buttons and the promote button.
	/// </summary>
	public void ShowInfo(UserEmployee ue)
	{
		popInfo.Setup(ue, false, true, true, false, 0, null, null, true);
	}

	public void CloseInfo()
	{
		popInfo.ExitOnPress();
	}

	/// <summary>
	/// StaffPagePopUpInfo has checked the level cap, the friend points and the exp. Both costs are
	/// taken at the current level, before StaffPageUpgrade raises it; when the animation ends the
	/// list and the info view show the new level.
	/// </summary>
	public void UpgradeEmployee(UserEmployee ue)
	{
		UserEmployee employee = StaticHelper.GetUserProfile().getUserEmployeeMap()[ue.getEmployeeID()];
		StaticHelper.addUserProfileValue_FriendPt(0 - (double)FormulaUtils.GetEmployeePromoteCost(employee));
		employee.setEmployeeExp((int)employee.getEmployeeExp() - (int)FormulaUtils.GetEmployeeNeedExp(employee));
		upgradePart.gameObject.SetActive(true);
		// StaffPageUpgrade may call back again on a later tap; each call only redraws.
		upgradePart.Setup(employee, () => {
			upgradePart.gameObject.SetActive(false);
			Setup();
			ShowInfo(employee);
		});
		SoundFXManager.GetInstance().PlayLevelUp();
	}
}
