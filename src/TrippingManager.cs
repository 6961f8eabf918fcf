using UnityEngine;
using DataObject;
using AssemblyCSharp;

public class TrippingManager : MonoBehaviour 
{

	private	static	TrippingManager Instance;

	public	static	TrippingManager GetInstance()
	{
		return Instance;
	}

	//Awake is always called before any Start functions
	void Awake()
	{
		Instance = this;  //Initialize Instance
	}

	public GameObject Movable;

	public TrippingPageObject PageObject;


	// Use this for initialization
	void Start() 
	{
		Setup ();

	}

	public void Setup()
	{
		UserProfile Nut = StaticHelper.GetUserProfile();

		// Only trip slot 1 is ever used here.
		PageObject.Setup (Nut.getUserTripMap () [1]);
	}

	public void Finish(UserEmployee _toAssignUE)
	{
		UserProfile Nut = StaticHelper.GetUserProfile ();

		// A manager or driver leaves his room or truck first, as the room and truck pages take staff off their old post.
		int oOldWorkPlace = _toAssignUE.getEmployeeWorkingFloor ();
		if (oOldWorkPlace > 0) {
			Nut.getUserShopRoomMap () [oOldWorkPlace].getUserShopRoomEmployeeMap ().Remove (1);
			TowerFloorScript.GetInstance ().KickManagerAway (oOldWorkPlace);
		} else if (oOldWorkPlace < 0) {
			Nut.getUserTruckMap () [-oOldWorkPlace].getUserShopRoomEmployeeMap ().Remove (1);
		}

		// Working state 7 and floor -100 are the values this page assigns to an employee sent on a
		// trip.
		Nut.getUserTripMap () [1].setUserTripEmployeeIndex (_toAssignUE.getEmployeeID ());
		_toAssignUE.setEmployeeWorkingState (7);
		_toAssignUE.setEmployeeWorkingFloor (-100);

		PageObject.Setup (Nut.getUserTripMap ()[1]);

	}

	public void MoveIn()
	{
		Movable.transform.localPosition = new Vector3 (0, -1000, 0);
		LeanTween.moveLocalY (Movable, 0, 0.5f).setEase (LeanTweenType.easeOutCubic);
	}

	public void Exit()
	{
		// Assignment is checked only after the slide-out completes, just before the page is
		// destroyed.
		LeanTween.moveLocalY(Movable , -1000 , 0.5f).setEase (LeanTweenType.easeInCubic).setOnComplete(
			()=>{
				PageObject.CheckAssigedEmployee();
				SmallUIScript.GetInstance().InButton();
				SmallUIScript.GetInstance().InLowerMenu();
				Destroy (this.gameObject);
			});
	}
}
