/*
 * Declares a parameterless, void-returning delegate type nested inside the ShopItemDatabase
 * component.
 */
using UnityEngine;

public partial class ShopItemDatabase : MonoBehaviour
{
	public delegate void DispatchCallback();
}
