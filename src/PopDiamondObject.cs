/*
 * Shop cell for one diamond pack. Setup stores the pack and the best flag, then fills slots in TI
 * by index. Slot 0 gets the name, slot 2 the price, and slots 3, 4, 5 and 7 the bonus display when
 * Attack is 10 or more. It then picks sprites for the background and the buy button. upLevel sends
 * the pack's character ID to the InAppPurchaseManager on controller.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using AssemblyCSharp;

public class PopDiamondObject: EnhancedScrollerCellView {
  public Image SkillIcon;

  public TextInputter TI;
  public GameObject  levelUp_btn;
  public SpriteChooser bg;
  public GameObject discountPart;
  public Text title_txt;

  private DataObject.GameCharacter casheGameCharacter;
  private int id;
  private bool isBest;
  public GameObject controller;
  public GameObject discountLabel;

  public smallIconSprite sis;

  public void Setup(int dataIndex, DataObject.GameCharacter gc, bool _ib)
  {
    dataIndex = id;
    casheGameCharacter = gc;
    isBest = _ib;
    dataInput (gc);
  }

  void dataInput(DataObject.GameCharacter _gc)
  {
    Vector3 aa = gameObject.GetComponent<RectTransform>().anchoredPosition3D;
    // Keeps the cell's x and y and sets z to 0.
    gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(aa.x,aa.y,0f);

    // Pack IDs start at 1 and sprites at 0, so pack 3 uses sprite 2.
    SkillIcon.sprite = sis.GetSprite((int)_gc.getCharacterId()-1);
     
    TI.PutText (0, _gc.getCharacterDisplayName ());
    TI.PutText (1, string.Empty);

    // ID 8 takes a separate layout with no price and button sprite 2.
    if ((int)_gc.getCharacterId () != 8)
    {
      TI.PutText(2, "US$" + _gc.getBaseCost().ToString());
      // A bonus under 10% shows only the plain price; pack 1 (Attack 1) falls here.
      if (_gc.getAttack() < 10d) {
        discountLabel.SetActive (false);
        discountPart.SetActive (false);
        TI.TextItems [7].SetActive (false);
        TI.PutText (5, string.Empty);
      } else {
        discountLabel.SetActive (true);
        discountPart.SetActive (true);
        TI.TextItems [7].SetActive (true);
        TI.PutText (2, string.Empty);
        // Shows a higher reference price: for pack 3, 4.99 × (1 + 48/100) = 7.3852, formatted to
        // two decimals, next to the real 4.99.
        TI.PutText (3, "US$" + FormatUtils.FormatTwoDecimal(_gc.getBaseCost () * (1d + _gc.getAttack () / 100.0)));
        TI.PutText (4, "US$" + _gc.getBaseCost().ToString());
        TI.PutText (5, GameText.getInstance ().Dummy + " " + _gc.getAttack () + "%");
        TI.PutText (7, "+" + _gc.getAttack () + "%");
      }
      levelUp_btn.GetComponent<SpriteChooser>().ChangeSprite(0);
    }
    else
    {
      discountLabel.SetActive (false);
      discountPart.SetActive (false);
      TI.PutText(2, string.Empty);
      TI.PutText(4, string.Empty);
      TI.PutText(5, string.Empty);
      TI.PutText(6, GameText.getInstance ().Dummy);
      levelUp_btn.GetComponent<SpriteChooser>().ChangeSprite(2);
    }

    // Runs after the price branch and replaces the button sprite set there; non-best cells use
    // sprite 3, except for ID 8.
    if (!isBest) {
      bg.ChangeSprite (1);
      // The ID 8 entry keeps the button sprite 2 set above.
      levelUp_btn.GetComponent<SpriteChooser> ().ChangeSprite ((int)_gc.getCharacterId () != 8 ? 3 : 2);
      title_txt.text = GameText.getInstance().langMap[4050028];
    } else {
      bg.ChangeSprite (0);
      levelUp_btn.GetComponent<SpriteChooser> ().ChangeSprite ((int)_gc.getCharacterId () != 8 ? 0 : 2);
      title_txt.text = GameText.getInstance().langMap[4050029];
    }
    // Every fill turns the button back on, because recycled cells may have been disabled.
    levelUp_btn.GetComponent<Button> ().interactable = true;
  }   

  public void upLevel()
  {
    // Passes this cell's GameObject together with the ID to the purchase manager.
    controller.GetComponent<InAppPurchaseManager> ().InAppPurchaseRequest(casheGameCharacter.getCharacterId(), gameObject);
  }

}
