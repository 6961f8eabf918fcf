/*
 * Drives a pop-up that offers a random construction tool for watching a rewarded video or for 5
 * gems. Setup stores the character sprite and id and fills the portrait and name. Opening slides
 * the panel in and fills a randomly chosen story. The press handlers grant the tool through
 * GetTools, which passes the tool id to StaticHelper and plays the reveal animations. Closing
 * slides the panel out and destroys its GameObject when the tween ends.
 */
using System;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.UI;

public class MoiveGetToolScript : MonoBehaviour
{
	private void Awake()
	{
		// The reward circle stays hidden until GetTools shows it.
		this.Circle.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		this.char_sprite = null;
	}

	public void Setup(int id, Sprite _s)
	{
		// Both fields are set before dataInput, which reads them; canExit starts false so the
		// video button asks for an ad rather than exiting.
		this.canExit = false;
		this.char_sprite = _s;
		this.charId = id;
		this.dataInput();
	}

	public void Opening()
	{
		base.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
		base.GetComponent<Canvas>().overrideSorting = true;
		base.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
		this.Movable.anchoredPosition3D = new Vector3(0f, 2000f, 0f);
		LeanTween.moveY(this.Movable, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);
		SoundFXManager.GetInstance().PlayPopUpCute();
		// Random.Range with ints excludes the maximum, so num is 1 to 10; e.g. num 3 loads
		// EventPicture_3 and uses text keys 101431 for the story, 101432 for the free label and
		// 101433 for the gem label.
		int num = UnityEngine.Random.Range(1, 11);
		int num2 = 101400 + 10 * num;
		Sprite sprite = Resources.Load<Sprite>("Events/EventPicture_" + num);
		this.storyImage.sprite = sprite;
		this.storyLabel.TypeSpeech(num2 + 1, 1f, null);
		this.freeLabel.text = GameText.getInstance().langMap[num2 + 2];
		this.gemLabel.text = GameText.getInstance().langMap[num2 + 3];
		SoundFXManager.GetInstance().PlaySpeechDialog();
	}

	public void Closing()
	{
		LeanTween.moveY(this.Movable, 2000f, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(delegate()
		{
			UnityEngine.Object.Destroy(base.gameObject);
		});
		// The counter is reset right away, not when the slide-out tween finishes.
		StandingQuestionManager.GetInstance().ResetStandingCounter();
	}

	public void Exit()
	{
		PopUpBoxScript.KillMoiveGetTools();
		SoundFXManager.GetInstance().PlayPopExit();
	}

	private void dataInput()
	{
		this.ITL.ChangeSpriteWithSize(0, this.char_sprite);
		// Character ids 1 to 5 map to employee name ids 2, 3, 40, 29 and 30; any other id leaves
		// text slot 2 unchanged.
		if (this.charId == 1)
		{
			this.ITL.PutText(2, GameText.getInstance().GetEmployeeName(2));
		}
		else if (this.charId == 2)
		{
			this.ITL.PutText(2, GameText.getInstance().GetEmployeeName(3));
		}
		else if (this.charId == 3)
		{
			this.ITL.PutText(2, GameText.getInstance().GetEmployeeName(40));
		}
		else if (this.charId == 4)
		{
			this.ITL.PutText(2, GameText.getInstance().GetEmployeeName(29));
		}
		else if (this.charId == 5)
		{
			this.ITL.PutText(2, GameText.getInstance().GetEmployeeName(30));
		}
	}

	private void getReward()
	{
		// Range(1000, 1012) yields 1000 to 1011, and subtracting 1000 gives sprite index 0 to 11
		// in the construction tools chooser.
		int num = UnityEngine.Random.Range(1000, 1012);
		SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.ConstructionTools);
		this.ITL.ChangeSpriteWithSize(1, sc.GetSprite(num - 1000));
		this.ITL.ChangeSpriteColor(1, new Color(1f, 1f, 1f, 1f));
		StaticHelper.addUserSettingMapValue(num, 1.0);
		this.ITL.PutText(0, GameText.getInstance().langMap[100273]);
		this.ITL.PutText(1, string.Empty);
		this.firework.Play();
		// This is the only place canExit becomes true, after which PressSeeMoive exits instead of
		// showing an ad.
		this.canExit = true;
	}

	public void GetTools()
	{
		int num = UnityEngine.Random.Range(1000, 1012);
		SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.ConstructionTools);
		this.ITL.ChangeSpriteWithSize(2, sc.GetSprite(num - 1000));
		StaticHelper.addUserSettingMapValue(num, 1.0);
		this.ITL.PutText(3, GameText.getInstance().GetConstructionToolName(num));
		this.Circle.gameObject.SetActive(true);
		LeanTween.scale(this.coreIcore.gameObject, Vector3.one, 0.8f).setEase(LeanTweenType.punch);
		LeanTween.scale(this.toolName.gameObject, Vector3.one, 0.8f).setFrom(new Vector3(2f, 2f, 2f)).setOnComplete(delegate()
		{
		});
		LeanTween.scale(this.title.rectTransform, Vector3.one, 0.5f).setFrom(new Vector3(0f, 1f, 1f));
		LeanTween.alpha(this.background.rectTransform, 0.7f, 0.4f).setFrom(0f);
		LeanTween.rotate(this.backGrow.rectTransform, 360f, 1f).setLoopCount(0);
		SoundFXManager.GetInstance().PlayLevelUp();
	}

	public void PressSeeMoive()
	{
		if (this.canExit)
		{
			this.Exit();
		}
		else if (!AdsManager.GetInstance().ShowAds_Reward_Video(delegate()
		{
			this.GetTools();
		}))
		{
			// When the ad cannot be shown, the message depends on whether the device has any
			// network reachability.
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100306]);
			}
			else
			{
				StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100178]);
			}
		}
	}

	public void PressGem()
	{
		UserProfile userProfile = StaticHelper.GetUserProfile();
		// Fewer than 5 diamonds sends the player to the diamond offer instead, and nothing is
		// deducted.
		if (userProfile.getUserDiamond() >= 5.0)
		{
			StaticHelper.addUserProfileValue_Gem(-5.0);
			this.GetTools();
		}
		else
		{
			PopUpBoxScript.CallAnyToDiamond();
		}
	}

	public void PressExit()
	{
		this.Exit();
	}

	public RectTransform Movable;

	public ImageTextLinker2D ITL;

	public ParticleSystem firework;

	public SpeechTyper storyLabel;

	public Image storyImage;

	public Text gemLabel;

	public Text freeLabel;

	public GameObject Circle;

	private ObscuredInt charId;

	private Sprite char_sprite;

	public Image coreIcore;

	public Text toolName;

	public Image backGrow;

	public Image background;

	public CanvasGroup allCanvas;

	public Text title;

	private static Action asj;

	private ObscuredBool canExit = false;
}
