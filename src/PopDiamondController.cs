/*
 * Drives a diamond-shop list shown through an EnhancedScroller. Setup stores the needed amount in
 * diff, builds the packs, registers itself as the scroller delegate and reloads. The scroller then
 * calls the three delegate methods to get the cell count, a fixed cell height and filled
 * PopDiamondObject cells. Update polls the profile's diamond count and refreshes the gem label,
 * with a sound and a punch effect when the count rises.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopDiamondController : MonoBehaviour, IEnhancedScrollerDelegate  {

  public EnhancedScroller myScroller;
  public PopDiamondObject ListObject_pf;
  public Text gem_label;
  /// <summary>
  /// Holds at most two packs. Key 1 is the tier pack that matches diff, and key 2 is the ID 7 pack.
  /// </summary>
  Dictionary<int,GameCharacter> Diamond_list = new Dictionary<int,GameCharacter> ();
  int listSize=1;
  /// <summary>
  /// The amount passed to Setup; createProducts uses it to pick the tier pack.
  /// </summary>
  int diff = 1;

  void Start()
  {
  }

  void test()
  {
    Setup (500);
  }

  public int GetNumberOfCells(EnhancedScroller scroller)
  {
    // The cell count equals the number of packs, so with the two packs built here the scroller
    // shows two cells.
    return Diamond_list.Count;
  }

  // This returns the height of a given cell view at a given index
  public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
  {
    // Every cell uses the prefab's height, so all rows are the same size.
    return ListObject_pf.GetComponent<RectTransform>().rect.height;
  }

  // This returns the cell view at a given index. We do this by first getting a cellview,
  // and then setting the value for the view.
  public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
  {
    // fetch a cell from the scroller system (recycling)
    PopDiamondObject cellView = scroller.GetCellView(ListObject_pf) as PopDiamondObject;

    // set the data
    if (dataIndex == 0) {
      // Data index 0 reads key 1 and is shown as not best; any later index reads key index+1, so
      // index 1 shows the ID 7 pack as best.
      cellView.Setup (dataIndex, Diamond_list [dataIndex + 1], false);
    } else {
      cellView.Setup (dataIndex, Diamond_list [dataIndex + 1], true);
    }

    // return the view for the scroller system to use
    return cellView;
  }

  public void Setup(int needAmount)
  {
    // The packs must be built and the delegate set before ReloadData, because the reload asks the
    // delegate for counts and cells.
    diff = needAmount;
    createProducts ();
    myScroller.Delegate = this;
    myScroller.ReloadData ();
    // Moves the prefab template itself to x 1000. Cells are fetched from the scroller, not from
    // this object.
    ListObject_pf.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1000f, 0f);

    gem_label.text = FormatUtils.FormatCostNoSign (StaticHelper.GetUserProfile ().getUserDiamond ());

    // Sets the z of the sibling named Container to 0 and keeps its x and y.
    Vector3 aa = base.gameObject.transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D;
    base.gameObject.transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D = 
      new Vector3 (aa.x, aa.y, 0f);
  }

  void createProducts()
  {
    // Picks a tier from the upper limits 80, 200, 550, 1300 and 3000. For example, Setup(500)
    // skips 80 and 200, matches 550, and so adds pack 3 (550 units at 4.99).
    int listSize = 1;
    if (diff <= 80)
    {listSize = 1;}
    else if (diff <= 200)
    {listSize = 2;}
    else if (diff <= 550)
    {listSize = 3;}
    else if (diff <= 1300)
    {listSize = 4;}
    else if (diff <= 3000)
    {listSize = 5;}
    else
    {listSize = 6;}

    Diamond_list.Clear ();
    GameCharacter gc = new GameCharacter ();
    gc.setCharacterId(1);
    // Reuses GameCharacter fields for a pack. BaseCost is the US$ price, Hp is the amount, and
    // Attack is the bonus percent that PopDiamondObject shows.
    gc.setBaseCost(0.99); 
    gc.setHp(80);
    gc.setAttack(1);
    gc.setCharacterDisplayName( gc.getHp() + " a");
    if(listSize==1) Diamond_list.Add (1, gc);

    gc = new GameCharacter ();
    gc.setCharacterId(2);
    gc.setBaseCost(1.99); 
    gc.setHp(200);
    gc.setAttack(24);
    gc.setCharacterDisplayName( gc.getHp() + " a");
    if(listSize==2) Diamond_list.Add (1, gc);

    gc = new GameCharacter ();
    gc.setCharacterId(3);
    gc.setBaseCost(4.99); 
    gc.setHp(550);
    gc.setAttack(48);
    gc.setCharacterDisplayName( gc.getHp() + " " + GameText.getInstance().Dummy);
    if(listSize==3) Diamond_list.Add (1, gc);

    gc = new GameCharacter ();
    gc.setCharacterId(4);
    gc.setBaseCost(9.99); 
    gc.setHp(1300);
    gc.setAttack(61);
    gc.setCharacterDisplayName(gc.getHp() + " " + GameText.getInstance().Dummy);
    if(listSize==4) Diamond_list.Add ((int)gc.getCharacterId(), gc);

    gc = new GameCharacter ();
    gc.setCharacterId(5);
    gc.setBaseCost(19.99); 
    gc.setHp(3000);
    gc.setAttack(86);
    gc.setCharacterDisplayName(gc.getHp() + " " + GameText.getInstance().Dummy);
    if(listSize==5) Diamond_list.Add (1, gc);

    gc = new GameCharacter ();
    gc.setCharacterId(6);
    gc.setBaseCost(39.99); 
    gc.setHp(7000);
    gc.setAttack(110);
    gc.setCharacterDisplayName(gc.getHp() + " " + GameText.getInstance().Dummy);
    if(listSize==6) Diamond_list.Add (1, gc);

    gc = new GameCharacter ();
    gc.setCharacterId(7);
    gc.setBaseCost(98.99); 
    gc.setHp(18000);
    gc.setAttack(125);
    gc.setCharacterDisplayName(gc.getHp() + " " + GameText.getInstance().Dummy);
    // listSize is always between 1 and 6 here, so the 98.99 pack is added under key 2 on every
    // call.
    if(listSize<=6) Diamond_list.Add (2, gc);

    gc = new GameCharacter ();
    gc.setCharacterId(8);
    gc.setCharacterDisplayName(GameText.getInstance().Dummy);
  }

  void Update()
  {
    // Polls every 0.8 s rather than every frame. Because currentTime starts at 0.8, the first
    // Update already polls.
    currentTime += Time.deltaTime;
    if (currentTime > 0.8f) {
      currentTime = 0f;
      UserProfile profile = StaticHelper.GetUserProfile ();
      if (currentDiamond != profile.getUserDiamond ()) {
        // currentDiamond starts at -1, so the first poll only sets the label, with no sound and no
        // punch.
        if (currentDiamond < profile.getUserDiamond () && currentDiamond>=0.0) {
          SoundFXManager.GetInstance().PlayCashout();
          LeanTween.scale (gem_label.gameObject, Vector3.one, 0.5f).setEase (LeanTweenType.punch);
        }
        currentDiamond = profile.getUserDiamond ();
        gem_label.text = AssemblyCSharp.FormatUtils.FormatNoDecimal (profile.getUserDiamond ());
      }
    }
  }

  /// <summary>
  /// The last diamond count shown; -1 means none has been read yet.
  /// </summary>
  ObscuredDouble currentDiamond = -1d;
  float currentTime = 0.8f;
}
