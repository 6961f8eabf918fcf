/*
 * Serializable data pairing a weapon type with a position and damage.
 */
using UnityEngine;

[System.Serializable]
public class ROTD_WeaponProperties {

    public ROTD_Weapon.WEAPON_TYPE weaponType;
    public Vector3 location;
    public float damage;
}
