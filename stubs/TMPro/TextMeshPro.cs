// Stand-in for TextMesh Pro (namespace TMPro): text components that hold their text, colour and
// alignment and give a preferred width, like the engine stand-in's UI Text. Nothing is rendered.
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions { TopLeft }

	public abstract class TMP_Text : MaskableGraphic
	{
		string value = "";

		public string text { get { return value; } set { if (this.value == (value ?? "")) return; this.value = value ?? ""; SetAllDirty(); } }

		public TextAlignmentOptions alignment { get; set; }

		const float FontSize = 36f;

		/// <summary>No font is rendered: half the font size per character is taken as the width, as for UI Text.</summary>
		public float preferredWidth { get { return value.Length * FontSize * 0.5f; } }
	}

	/// <summary>TextMesh Pro text on a UI canvas.</summary>
	public class TextMeshProUGUI : TMP_Text { }

	/// <summary>TextMesh Pro text in the world (drawn by a renderer in the real library).</summary>
	public class TextMeshPro : TMP_Text { }
}
