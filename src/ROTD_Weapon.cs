using UnityEngine;

/// <summary>
/// A weapon of the defence mini-game. Only its type enum is named in the code, as the type of
/// the weapon properties and upgrade records; no member of the enum is named anywhere.
/// </summary>
public class ROTD_Weapon : MonoBehaviour
{
	public enum WEAPON_TYPE
	{
	}
}
