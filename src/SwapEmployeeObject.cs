using UnityEngine;
using DataObject;
using AssemblyCSharp;

/// <summary>
/// The staff cell of the swap and pick pages. It draws the employee as the staff page's cell
/// does, marks a manager who suits the room, and hands the tapped employee to the swap page.
/// </summary>
public class SwapEmployeeObject : StaffPageEmployeeObject
{
	public GameObject matchIcon;

	private UserEmployee cacheEmployee;
	private bool skipSelect;

	/// <summary>
	/// _usr is null where there is no room to suit (the pick page, the CEO pick).
	/// </summary>
	public void Setup(UserEmployee _ue, UserShopRoom _usr)
	{
		cacheEmployee = _ue;
		Setup(_ue);
		matchIcon.SetActive(_usr != null && FormulaUtils.CheckIfMatchRoom(_usr, _ue) > 0);
	}

	/// <summary>
	/// A tap then picks the employee at once, without the detail pop-up.
	/// </summary>
	public void SelectSkip()
	{
		skipSelect = true;
	}

	public UserEmployee GetCacheEmployee()
	{
		return cacheEmployee;
	}

	public new void OnClick()
	{
		// The pick page reuses this cell with its own tap handler and no swap page behind it.
		if (SwapStaffPageManager.GetInstance() == null)
		{
			return;
		}
		if (skipSelect)
		{
			SwapStaffPageManager.GetInstance().DirectSelect(cacheEmployee);
		}
		else
		{
			SwapStaffPageManager.GetInstance().SelectedEmployee(cacheEmployee);
		}
	}
}
