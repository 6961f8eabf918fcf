using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Marks a label whose text is put in by language. AutoDotDot only looks for it on its own
	/// object, to wait before it starts; nothing in the code reads a member of it.
	/// </summary>
	public class LanguageSwitcher : MonoBehaviour
	{
	}
}
