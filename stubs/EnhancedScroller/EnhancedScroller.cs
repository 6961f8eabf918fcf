// Stand-in for EnhancedScroller (namespace EnhancedUI.EnhancedScroller): a list view that asks its
// delegate for the number of cells, their sizes and a cell view for each. Here every cell is built
// (nothing is scrolled out of view) under a child "Container", one below the other.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	public interface IEnhancedScrollerDelegate
	{
		int GetNumberOfCells(EnhancedScroller scroller);

		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);

		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}

	/// <summary>Base class of a cell's component.</summary>
	public class EnhancedScrollerCellView : MonoBehaviour { }

	public class EnhancedScroller : MonoBehaviour
	{
		readonly List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();
		RectTransform container;

		public IEnhancedScrollerDelegate Delegate { get; set; }

		/// <summary>How far the list is scrolled; kept as set.</summary>
		public float ScrollPosition { get; set; }

		RectTransform Container
		{
			get
			{
				if (container == null)
				{
					var go = new GameObject("Container");
					go.transform.SetParent(transform, false);
					container = (RectTransform)go.transform;
				}
				return container;
			}
		}

		/// <summary>Drops the cells shown so far and builds one for each cell the delegate reports.</summary>
		public void ReloadData()
		{
			foreach (var cell in cells) if (cell != null) Destroy(cell.gameObject);
			cells.Clear();
			if (Delegate == null) return;
			int count = Delegate.GetNumberOfCells(this);
			float offset = 0f;
			for (int i = 0; i < count; i++)
			{
				float size = Delegate.GetCellViewSize(this, i);
				var cell = Delegate.GetCellView(this, i, i);
				var rt = (RectTransform)cell.transform;
				rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -offset);
				cell.gameObject.SetActive(true);
				cells.Add(cell);
				offset += size;
			}
		}

		/// <summary>A new cell view: a copy of the given prefab under the container.</summary>
		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
		{
			return Instantiate(cellPrefab, Container, false);
		}
	}
}
