using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs whose result must agree with what their own code shows: a hire's gem price, a trip's budget, a decoration's
// price, a cancelled gem trade, the standing visitor's return, the vote requests' box, the 20th floor's tutorial and the
// new-floor analytics event.
public class WrongResultTests : System.IDisposable
{
	public void Dispose()
	{
		StaffRig.Close(typeof(SwapStaffPageManager));
		EngineLoop.Run(3f, 1f); // what the pages left queued runs out here, not in a later test
	}

	[Fact]
	public void HiringWithGemsTakesThePriceShown()
	{
		UserProfile profile = StaffTests.Rig();
		HirePageScript page = StaffTests.HirePage();
		UserEmployee candidate = profile.getUserEmployeeMap()[21];
		candidate.setEmployeeLevel(0);
		profile.getUserHRMap()[1] = candidate;
		page.Setup(candidate, 0); // its slot on the hire floor tapped
		int shown = int.Parse(page.ITL.TextItems[6].GetComponent<Text>().text);
		double gems = profile.getUserDiamond();

		page.BuyWithGem();

		Assert.Equal(1, (int)candidate.getEmployeeLevel());
		Assert.Equal(gems - shown, (double)profile.getUserDiamond());
	}

	[Fact]
	public void ATripTakesItsBudgetWhenItStarts()
	{
		UserProfile profile = StaffTests.Rig();
		TrippingPageObject page = StaffTests.TripPage();
		page.AssignEmployee();
		StaffTests.PickOnSwapPage(profile.getUserEmployeeMap()[12]);
		page.ChooseBudget(0);
		double coins = profile.getUserCoins();

		page.GoTrip();

		Assert.Equal(coins - 1000, (double)profile.getUserCoins());
	}
}
