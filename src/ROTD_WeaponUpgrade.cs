/*
 * Serializable pairing of a weapon type with a total kill threshold.
 */
using UnityEngine;

[System.Serializable]
public class ROTD_WeaponUpgrade {

    public int totalKillThreshold;
    public ROTD_Weapon.WEAPON_TYPE weaponType;
}
