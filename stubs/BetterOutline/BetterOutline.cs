// Stand-in for BetterOutline, a UI text outline effect: nothing is drawn, so refreshing the outline
// does nothing.
using UnityEngine.UI;

public class BetterOutline : Outline
{
	/// <summary>Redraws the outline once after the text changed.</summary>
	public void ChangeOnce() { }
}
