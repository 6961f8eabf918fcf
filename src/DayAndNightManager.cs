/*
 * Animates the beach scene with a repeating wave loop that toggles two wave sprites and a
 * four-phase day cycle. The cycle tweens sky colours and fades tinted overlay layers in and out.
 * Each phase schedules the next by name with Invoke, so once any phase runs they repeat in the
 * order day, sunset, night, sunrise. Awake starts only the wave loop. The colour tables are
 * indexed in the enum's order: Day 0, Night 1, SunSet 2, SunRise 3.
 */
using UnityEngine;

public class DayAndNightManager : MonoBehaviour {
	public bool EnableChange;

	public enum DayAndNightTime {
		Day,
		Night,
		SunSet,
		SunRise
	}

	public DayAndNightTime ToSee;
	float dayTimer = 0;
	/// <summary>
	/// Scales every phase delay and fade time, and at 1 a full cycle lasts 90 + 270 + 90 + 570 =
	/// 1020 s.
	/// </summary>
	float dayMulitper = 1;

	public GameObject Wave_1;
	public GameObject Wave_2;
	bool wave_out;
	public GameObject MainSea;
	public GameObject Beach_45;
	public GameObject Beach_M45;
	public GameObject BeachLowLayer;
	public GameObject SeaLayer;
	public GameObject[] Wave;
	public GameObject SeaLevel_2;
	public GameObject SeaLevel_3;
	public GameObject SeaLevel_4;
	public GameObject SeaLevel_5;
	public GameObject SeaLevel_6;
	public GameObject SeaLevel_7;
	public GameObject Sky;
	public GameObject SkyLayer;
	public GameObject[] Cloud;
	public GameObject[] Cloud_Far;

	public GameObject EveningSeaLayer;
	public GameObject SunRiseSeaLayer;
	public GameObject EveningWholeLayer;
	public GameObject SunRiseWholeLayer;
	public GameObject NightWholeLayer;

	/// <summary>
	/// Each entry is six colour digits plus two more that hexToColor does not read.
	/// </summary>
	string[] Color_MainSea = {
		"88EEFFFF",
		"52848EFF",
		"88EEFFFF",
		"88EEFFFF"
	};
	string[] Color_Beach = {
		"FFFFFFFF",
		"909090FF",
		"FFFFFFFF",
		"FFFFFFFF"
	};
	string[] Color_BeachLowLayer = {
		"FFFFFFFF",
		"909090FF",
		"FFFFFFFF",
		"FFFFFFFF"
	};
	string[] Color_Wave = {
		"88EEFFFF",
		"52848EFF",
		"88EEFFFF",
		"88EEFFFF"
	};
	string[] Color_SeaLayer = {
		"FFFFFFFF",
		"9B9B9BFF",
		"FFFFFFFF",
		"FFFFEEFF"
	};
	string[] Color_MainSeaLv_2 = {
		"4ADFFFFF",
		"538088FF",
		"4ADFFFFF",
		"4ADFFFFF"
	};
	string[] Color_MainSeaLv_3 = {
		"00C9FDFF",
		"366B76FF",
		"8CA3F8FF",
		"ACECFFFF"
	};
	string[] Color_MainSeaLv_4 = {
		"00BDF3FF",
		"2C5961FF",
		"F78CA9FF",
		"E1F4F9FF"
	};
	string[] Color_MainSeaLv_5 = {
		"00A6DFFF",
		"0A3D47FF",
		"FF7E63FF",
		"EAE673FF"
	};
	string[] Color_MainSeaLv_6 = {
		"006CB0FF",
		"032A32FF",
		"FF6543FF",
		"F5C156FF"
	};
	string[] Color_MainSeaLv_7 = {
		"1D1284FF",
		"030027FF",
		"FF4319FF",
		"F5F05BFF"
	};
	string[] Color_Sky = {
		"38E3FFFF",
		"000000FF",
		"FF4319FF",
		"B84EDEFF"
	};
	string[] Color_SkyLayer = {
		"3A3BFFFF",
		"000000FF",
		"FFEB00FF",
		"FFEB00FF"
	};
	string[] Color_Cloud = {
		"FFFFFFFF",
		" 676767FF",
		"FFFFFFFF",
		"FFFFFFFF"
	};
	string[] Color_CloudFfar = {
		"FFFFFFDC",
		" 888888DC",
		"FFFFFFDC",
		"FFFFFFDC"
	};

	void Awake () {
		EnableChange = false;
		WaveHandle ();
		// A zero-duration tween hides each overlay at once, so none shows until a phase fades it
		// in.
		LeanTween.alpha (EveningSeaLayer, 0, 0);
		LeanTween.alpha (SunRiseSeaLayer, 0, 0);
		LeanTween.alpha (EveningWholeLayer, 0, 0);
		LeanTween.alpha (SunRiseWholeLayer, 0, 0);
		LeanTween.alpha (NightWholeLayer, 0, 0);
	}

	/// <summary>
	/// wave_out records whether both waves are showing. Stages two and four call back here, so one
	/// loop takes 0.5 + 0.5 + 0.88 + 0.55 = 2.43 s.
	/// </summary>
	void WaveHandle () {

		if (!wave_out) {
			Invoke ("WaveStage_One", 0.5f);
		} else {
			Invoke ("WaveStage_Three", 0.88f);
		}
	}

	void WaveStage_One () {
		Wave_1.SetActive (true);
		Invoke ("WaveStage_Two", 0.5f);
	}

	void WaveStage_Two () {
		Wave_2.SetActive (true);
		wave_out = true;
		WaveHandle ();
	}

	void WaveStage_Three () {
		Wave_2.SetActive (false);
		Invoke ("WaveStage_Four", 0.55f);
	}

	void WaveStage_Four () {
		Wave_1.SetActive (false);
		wave_out = false;
		WaveHandle ();
	}

	void ChangeEnvironment (int toChange, float changeTime) {
		LeanTween.color (Sky, hexToColor (Color_Sky[toChange]), changeTime * dayMulitper);
		LeanTween.color (SkyLayer, hexToColor (Color_SkyLayer[toChange]), changeTime * dayMulitper);
	}

	void DayToSunSet () {
		ChangeEnvironment (2, 60);
		// The sunset tint fades in over 60 s while the next phase is scheduled at 90 s, which
		// leaves 30 s at full sunset.
		LeanTween.alpha (EveningWholeLayer, (float) 0.19607843, 60 * dayMulitper);
		LeanTween.alpha (EveningSeaLayer, 1, 60 * dayMulitper);
		Invoke ("SunSetToNight", 90 * dayMulitper);
	}

	void SunSetToNight () {
		LeanTween.alpha (EveningSeaLayer, 0, 60 * dayMulitper);
		LeanTween.alpha (EveningWholeLayer, 0, 60 * dayMulitper);

		ChangeEnvironment (1, 60);

		LeanTween.alpha (NightWholeLayer, (float) 0.47058824, 60 * dayMulitper);
		// Night switches on the entrance lights, and NightToSunRise turns them off again.
		EntranceScript.GetInstance ().LightGroup.gameObject.SetActive (true);
		EntranceScript.GetInstance ().LightGroup.SetEvenOddLight ();

		Invoke ("NightToSunRise", 270 * dayMulitper);
	}

	void NightToSunRise () {
		LeanTween.alpha (NightWholeLayer, 0, 60 * dayMulitper);

		ChangeEnvironment (3, 60);

		LeanTween.alpha (SunRiseSeaLayer, 1, 60 * dayMulitper);
		LeanTween.alpha (SunRiseWholeLayer, (float) 0.19607843, 60 * dayMulitper);

		EntranceScript.GetInstance ().LightGroup.gameObject.SetActive (false);

		Invoke ("SunRiseToDay", 90 * dayMulitper);
	}

	void SunRiseToDay () {
		LeanTween.alpha (SunRiseSeaLayer, 0, 60 * dayMulitper);
		LeanTween.alpha (SunRiseWholeLayer, 0, 60 * dayMulitper);

		ChangeEnvironment (0, 60);

		Invoke ("DayToSunSet", 570 * dayMulitper);
	}

	/// <summary>
	/// Strips an optional 0x or # prefix and reads three two-digit hex pairs. Alpha is fixed at
	/// 255, so any further digits are ignored.
	/// </summary>
	Color hexToColor (string hex) {
		hex = hex.Replace ("0x", "");
		hex = hex.Replace ("#", "");
		byte a = 255;
		byte r = byte.Parse (hex.Substring (0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse (hex.Substring (2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse (hex.Substring (4, 2), System.Globalization.NumberStyles.HexNumber);
		return new Color32 (r, g, b, a);
	}
}
