// Stand-in for the Unity engine's UI (UnityEngine.UI) and events (UnityEngine.Events): the widgets
// hold the values the game sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public abstract class Graphic : MonoBehaviour
	{
		UnityAction layoutDirty, verticesDirty;

		public virtual Color color { get; set; } = Color.white;
		public virtual Material material { get; set; }
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public virtual void SetNativeSize() { }
		public void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); }
		public void SetLayoutDirty() { layoutDirty?.Invoke(); }
		public void SetVerticesDirty() { verticesDirty?.Invoke(); }
		public void RegisterDirtyLayoutCallback(UnityAction action) { layoutDirty += action; }
		public void RegisterDirtyVerticesCallback(UnityAction action) { verticesDirty += action; }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string value = "";

		public virtual string text { get { return value; } set { if (this.value == (value ?? "")) return; this.value = value ?? ""; SetAllDirty(); } }
		public int fontSize { get; set; } = 14;

		/// <summary>No font is rendered: half the font size per character is taken as the width.</summary>
		public virtual float preferredWidth { get { return value.Length * fontSize * 0.5f; } }
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
		/// <summary>
		/// This sets the size straight to the sprite's rect size; Unity also divides it by the
		/// image's pixels per unit and moves anchor max to anchor min first.
		/// </summary>
		public override void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = sprite.rect.size; }
	}

	public abstract class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable { }

	public class InputField : Selectable
	{
		string value = "";
		public string text { get { return value; } set { this.value = value ?? ""; } }
	}

	public class ScrollRect : MonoBehaviour
	{
		Vector2 normalized = new Vector2(0, 1);

		public Vector2 velocity { get; set; }

		/// <summary>
		/// The position is only stored here, unlike Unity, which derives it from the content and
		/// viewport bounds and moves the content when it is set.
		/// </summary>
		public Vector2 normalizedPosition { get { return normalized; } set { normalized = value; } }
		public float horizontalNormalizedPosition { get { return normalized.x; } set { normalizedPosition = new Vector2(value, normalized.y); } }
		public float verticalNormalizedPosition { get { return normalized.y; } set { normalizedPosition = new Vector2(normalized.x, value); } }
		public void StopMovement() { velocity = Vector2.zero; }
	}

	public class Shadow : MonoBehaviour
	{
		public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
	}

	public class Outline : Shadow { }

	public abstract class LayoutGroup : MonoBehaviour { }

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public bool childForceExpandWidth { get; set; } = true;
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
