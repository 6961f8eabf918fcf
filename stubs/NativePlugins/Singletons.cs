// Stand-in for the native plugin suite's singleton bases (SA_Singleton for the Android and social
// managers, ISN_Singleton for the iOS ones): the manager is made on its own object when first asked
// for, and made again once that object is gone (when it is destroyed).
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T current;

	public static T instance
	{
		get
		{
			if (current == null) current = new GameObject(typeof(T).Name).AddComponent<T>();
			return current;
		}
	}
}

public abstract class ISN_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T current;

	public static T instance
	{
		get
		{
			if (current == null) current = new GameObject(typeof(T).Name).AddComponent<T>();
			return current;
		}
	}
}
