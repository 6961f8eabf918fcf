/*
 * Shows one employee's stats in a popup panel and lets the player pick one of the item slots in
 * theEightItem to preview how it would refill the employee's stock. Setup stores the employee and
 * target character, fills the texts through dataInput and scales the panel in. PickItem toggles a
 * single picked slot, kept in pickedFood with -99 meaning none. predictFood then tweens currentHp
 * toward the predicted stock, redrawing through predictData and dataHP on each step. ConfirmUser
 * closes through Exit and, after a delay, hands the picked slot's sprite to the target character.
 */
using UnityEngine;
using UnityEngine.UI;

public class DecisionTimeScript : MonoBehaviour {
	public TextInputter TI;
	public GameObject[] theEightItem;
	public RectTransform Movable;
	public GameObject Dark_bg;
	public Image theBar;

	DataObject.UserEmployee CasheEmployee;
	MovingCharScript targetChar;
	/// <summary>
	/// Displayed stock value: it starts at the employee's real stock and is moved by the preview
	/// tween, so its gap to the real stock is the predicted gain.
	/// </summary>
	float currentHp;
	/// <summary>
	/// Tween ids, used to cancel a running bar preview and to allow only one shake of an empty
	/// slot's count at a time.
	/// </summary>
	int leanId_bar,leanId_noItem;
	/// <summary>
	/// Index of the picked item slot, or -99 when none is picked.
	/// </summary>
	int pickedFood = -99;

	void Awake(){
		this.GetComponent<Canvas> ().worldCamera = BigUIScript.GetInstance ().UICamera;
	}

	public void Setup(DataObject.UserEmployee _userEmployee,MovingCharScript _mcs){
		targetChar = _mcs;
		CasheEmployee = _userEmployee;
		dataInput (_userEmployee);
		Opening ();
	}

	public void Opening() {
		this.GetComponent<Canvas>().overrideSorting = true;
		// Starting from zero scale lets the 0.6 second tween grow the panel to full size.
		Movable.localScale = new Vector3(0f,0f,0f);
		LeanTween.scale(Movable,Vector3.one,0.6f).setEase(LeanTweenType.easeOutCubic);
	}
	
	public void Closing() {
		LeanTween.scale(Movable,Vector3.zero,0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{
			Dark_bg.SetActive(false);
		});
		// Destruction waits 0.8 seconds, so the 0.6 second shrink tween and its callback finish
		// first.
		GameObject.Destroy (this.gameObject, 0.8f);
	}

	public void Exit() {
		PopUpBoxScript.KillOfficeDecision ();
	}

	public void dataInput(DataObject.UserEmployee _ue){
		DataObject.UserProfile _up = StaticHelper.GetUserProfile ();
		// Resetting to the real stock makes the gain label read + 0 and puts the bar at the true
		// level.
		currentHp = (float)_ue.getEmployeeStock ();

		// Fraction of max stock; for example, 30 of 120 gives 0.25. dataHP uses it for the ability
		// penalties and the bar.
		float _factor = (float)_ue.getEmployeeStock () / (float)_ue.getEmployeeMaxStock ();
		string data = "LV." + _ue.getEmployeeLevel ().ToString () + " " + GameText.getInstance ().GetEmployeeName ((int) _ue.getEmployeeID ());
		TI.PutText (0, data);
		data = GameText.getInstance ().GetRarity ((int) _ue.getEmployeeRarity ());
		TI.PutText (1, MelsatixUtils.RarityColor(data,(int) _ue.getEmployeeRarity ()));
		TI.PutText (2, "My mission is to protect you");
		dataHP (_factor, _ue);
		dataCard ();
	}

	void dataCard(){
		DataObject.UserProfile _up = StaticHelper.GetUserProfile ();
		// Each slot i shows the count stored under setting key 1100 + i, so slot 3 reads key 1103;
		// counts of zero or less are drawn red.
		for(int i=0;i<theEightItem.Length;i++){
			ChildRedirector _cr = theEightItem [i].GetComponent<ChildRedirector> ();
			TextInputter _ti = theEightItem [i].GetComponent<TextInputter> ();
			// Both highlight children are hidden on every slot first, and the picked slot is
			// highlighted again below, so a refresh keeps the current pick visible.
			_cr.GetObject (0).SetActive (false);
			_cr.GetObject (1).SetActive (false);
			_ti.PutText (0, "x" + _up.getUserSettingMap () [1100 + i].getItemValue ());
			if ((double)_up.getUserSettingMap () [1100 + i].getItemValue () <= 0) {
				_ti.TextColor (0, Color.red);
			} else {
				_ti.TextColor (0, Color.white);
			}
		}
		if (pickedFood != -99) {
			pickFood (pickedFood);
		}
	}

	void dataHP(float _factor,DataObject.UserEmployee _ue){
		DataObject.UserProfile _up = StaticHelper.GetUserProfile ();
		string data;
		// Each ability shows a penalty of 70% of its value scaled by the missing stock fraction
		// and truncated. For example, ability 50 at factor 0.4 gives 50 * 0.7 * 0.6 = 21, shown as
		// 50(-21); a full stock gives no suffix.
		float _abilityCharisma = (float)_ue.getEmployeeAbilityCharisma () * 0.7f * (1f - _factor);
		_abilityCharisma = (int) _abilityCharisma;
		data = _ue.getEmployeeAbilityCharisma ().ToString () ;
		if (_abilityCharisma != 0) {
			data += MelsatixUtils.colorWord ("(-" + _abilityCharisma.ToString () + ")", Color.red);
		}
		TI.PutText (3, data);
		float _abilitySpeed = (float)_ue.getEmployeeAbilitySpeed () * 0.7f * (1f - _factor);
		_abilitySpeed = (int) _abilitySpeed;
		data = _ue.getEmployeeAbilitySpeed ().ToString ();
		if (_abilitySpeed != 0) {
			data += MelsatixUtils.colorWord ("(-" + _abilitySpeed.ToString () + ")", Color.red);
		}
		TI.PutText (4, data);
		float _abilityFame = (float)_ue.getEmployeeAbilityFame () * 0.7f * (1f - _factor);
		_abilityFame = (int) _abilityFame;
		data = _ue.getEmployeeAbilityFame ().ToString () ;
		if (_abilityFame != 0) {
			data += MelsatixUtils.colorWord ("(-" + _abilityFame.ToString () + ")", Color.red);
		}
		TI.PutText (5, data);
		float _abilityProfitability = (float)_ue.getEmployeeAbilityProfitability () * 0.7f * (1f - _factor);
		_abilityProfitability = (int) _abilityProfitability;
		data = _ue.getEmployeeAbilityProfitability ().ToString () ;
		if (_abilityProfitability != 0) {
			data += MelsatixUtils.colorWord ("(-" + _abilityProfitability.ToString () + ")", Color.red);
		}
		TI.PutText (6, data);
		// Gain label: the previewed currentHp minus the real stock, truncated; for example, 90
		// previewed over 60 real shows + 30.
		data = GameText.getInstance().langMap[100027] + " + " + ((int)(currentHp - (float) CasheEmployee.getEmployeeStock())).ToString () ;
		TI.PutText (7, data);
		data =  ((int)currentHp).ToString () ;
		data += "/" +  ((int) _ue.getEmployeeMaxStock()).ToString ();
		TI.PutText (8, data);
		// Bar colour bands: above 0.5 is green, above 0.2 up to 0.5 is yellow, and 0.2 or below is
		// red.
		theBar.fillAmount = _factor;
		if (theBar.fillAmount > 0.5) {
			theBar.color = new Color (0f, 1f, 44f / 255f);
		} else if (theBar.fillAmount <= 0.5 && theBar.fillAmount > 0.2) {
			theBar.color = new Color (241f / 255f, 1f, 0f);
		} else if (theBar.fillAmount <= 0.2) {
			theBar.color = new Color (1f, 0f, 0f);
		}
	}

	void predictFood(){
		// Slot i adds (i + 1) * 20, so slot 2 adds 60; with nothing picked it adds 0 and the tween
		// returns to the real stock.
		float _stock = pickedFood >= 0 ? (pickedFood + 1) * 20 : 0;
		float _predictStock = (float)CasheEmployee.getEmployeeStock () + _stock;
		// The prediction is clamped to max stock, so 100 + 60 with a max of 120 stops at 120.
		_predictStock = Mathf.Min (_predictStock,(float) CasheEmployee.getEmployeeMaxStock ());
		// A running preview is cancelled so that two tweens never drive currentHp at once; the new
		// tween starts from wherever the old one left currentHp.
		if (LeanTween.isTweening (leanId_bar)) {
			LeanTween.cancel (leanId_bar);
		}
		leanId_bar = LeanTween.value(this.gameObject,predictData,currentHp,_predictStock,0.3f).id;
	}

	/// <summary>
	/// Tween callback: each step stores the value and redraws the texts and the bar for that stock
	/// level.
	/// </summary>
	void predictData(float hp){
		currentHp = hp;
		float _factor = currentHp / (float)CasheEmployee.getEmployeeMaxStock ();
		dataHP (_factor, CasheEmployee);
	}

	void removeFood(int id){
		ChildRedirector _cr = theEightItem [id].GetComponent<ChildRedirector> ();
		_cr.GetObject (0).SetActive (false);
		_cr.GetObject (1).SetActive (false);
	}

	void pickFood(int id){
		ChildRedirector _cr = theEightItem [id].GetComponent<ChildRedirector> ();
		_cr.GetObject (0).SetActive (true);
		_cr.GetObject (1).SetActive (true);
	}

	/// <summary>
	/// Returns false when the slot's count is zero or less and punches the count label's scale; a
	/// new punch starts only after the previous one ends.
	/// </summary>
	bool checkHaveItem(int i){
		DataObject.UserProfile _up = StaticHelper.GetUserProfile ();
		if (_up.getUserSettingMap () [1100 + i].getItemValue () <= 0) {
			GameObject _textShake = theEightItem [i].GetComponent<TextInputter> ().TextItems [0];
			if (!LeanTween.isTweening (leanId_noItem)) {
				leanId_noItem = LeanTween.scale (_textShake.GetComponent<RectTransform> (), Vector3.one, 0.5f).setEase (LeanTweenType.punch).id;
			}
			return false;
		}
		return true;
	}
	//ButtonClick
	public void PickItem(int i){
		// Empty slots are rejected before the pick changes. Clicking the picked slot clears it,
		// clicking another slot unhighlights the old one and picks the new one, and clicking with
		// nothing picked picks the slot.
		if (!checkHaveItem (i)) {
			return;
		}
		if (pickedFood != -99) {
			removeFood (pickedFood);
			if (pickedFood == i) {
				pickedFood = -99;
			}
		} else {
			pickedFood = i;
		}
		if (pickedFood != -99) {
			pickedFood = i;
			pickFood (pickedFood);
		}
		// With the pick cleared, the preview restarts from the real stock.
		if (pickedFood == -99) {
			currentHp = (float)CasheEmployee.getEmployeeStock ();
		}

		predictFood ();
	}

	public void ConfirmUser(){
		// With nothing picked, the index is -99 and nothing is handed over.
		if (pickedFood == -99) {
			return;
		}
		// The count is checked again at confirmation, not only at pick time.
		if (!checkHaveItem (pickedFood)) {
			return;
		}
		Exit ();
		// The sprite is read now from the slot's third child, so the delayed call only holds the
		// sprite; the drop runs 0.7 seconds after Exit.
		Sprite _s = theEightItem [pickedFood].GetComponent<ChildRedirector> ().GetObject (2).GetComponent<Image>().sprite;
		StaticHelper.DispatchAfter (this, () => {
			targetChar.DropSomeItem(_s);
		}
		, 0.7f);
	}

	public void SeeMoive(){
		// Adds one to setting 1102, which is the count dataCard reads for slot 2, then redraws the
		// counts and the pick highlight.
		StaticHelper.addUserSettingMapValue (1102, 1.0);
		dataCard ();
	}
}
