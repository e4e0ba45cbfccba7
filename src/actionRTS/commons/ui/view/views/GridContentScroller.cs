/*
 * Scrolls a ScrollRect whose content is laid out by a GridLayoutGroup to a given row, column or
 * child element. Row and column counts, and the normalized scroll distance of one cell, are
 * recomputed whenever the rect size changes. Scroll requests only record a target and a pending
 * flag; FixedUpdate applies them on the next physics step, turning cell coordinates into clamped
 * normalized positions.
 */
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class GridContentScroller : MonoBehaviour
	{
		protected const float ScrollPositionTop = 1;
		protected const float ScrollPositionBottom = 0;
		protected const float ScrollPositionRight = 1;
		protected const float ScrollPositionLeft = 0;
		protected const float ScrollPositionMiddle = .5f;

		[SerializeField]
		protected UnityEngine.UI.ScrollRect scrollRect;
		[SerializeField]
		protected UnityEngine.UI.GridLayoutGroup layout;

		private bool _pendingHorizontalScroll;
		private bool _pendingVerticalScroll;
		private float _normalizedRowHeight;
		private float _normalizedColumnWidth;
		private Vector2 _pendingScrollPosition = Vector2.zero;

		public int Columns {get; private set;}
		public int Rows {get; private set;}
		
		protected void OnRectTransformDimensionsChange()
		{
			UpdateDimensions();
		}

		private void UpdateDimensions()
		{
			RectTransform contentTransform = scrollRect.content;
			float spacingX = layout.spacing.x;
			float spacingY = layout.spacing.y;
			float cellWidth = layout.cellSize.x;
			float cellHeight = layout.cellSize.y;
			float contentWidth = (contentTransform.rect.width - layout.padding.left - layout.padding.right);
			float contentHeight = (contentTransform.rect.height - layout.padding.top - layout.padding.bottom);
			
			// Counts the cells that fit with spacing between them but not after the last, with a
			// minimum of 1. For example, height 500, cell 100 and spacing 10 give floor(510/110) =
			// 4 rows.
			Rows = Mathf.Max(1,Mathf.FloorToInt((contentHeight + spacingY) / (cellHeight + spacingY)));
			Columns = Mathf.Max(1, Mathf.FloorToInt((contentWidth + spacingX) / (cellWidth + spacingX)));
			Rect viewportRect = scrollRect.viewport.rect;
			// The fraction of the scrollable range covered by one cell step. For example, content
			// 1000 wide, viewport 400 wide, and cell 100 plus spacing 20 give 120/600 = 0.2, so
			// column 3 maps to 0.6.
			_normalizedColumnWidth = ((cellWidth + spacingX)/(contentTransform.rect.width - viewportRect.width));
			_normalizedRowHeight = ((cellHeight + spacingY)/(contentTransform.rect.height - viewportRect.height));
		}

		protected void FixedUpdate()
		{
			if (_pendingHorizontalScroll)
			{
				scrollRect.horizontalNormalizedPosition = Mathf.Clamp( _pendingScrollPosition.x * _normalizedColumnWidth, ScrollPositionLeft, ScrollPositionRight);
				_pendingHorizontalScroll = false;
			}

			if(_pendingVerticalScroll)
			{
				// Vertical normalized position is 1 at the top, so rows are subtracted from it:
				// row 2 at 0.25 per row gives 0.5.
				scrollRect.verticalNormalizedPosition = Mathf.Clamp( ScrollPositionTop - _pendingScrollPosition.y * _normalizedRowHeight, ScrollPositionBottom, ScrollPositionTop);
				_pendingVerticalScroll = false;
			}
		}

		/// <summary>
		/// Returns the element's position among active siblings, or -1 if it is inactive or not a
		/// direct child of the content. For example, sibling index 4 with one inactive earlier
		/// sibling yields 3.
		/// </summary>
		public int GetIndex(GameObject element)
		{
			int index = -1;
			if (element.activeSelf && element.transform.parent == scrollRect.content)
			{
				index = element.transform.GetSiblingIndex();
				RectTransform parent = scrollRect.content;
				for(int i = index; i != 0 ;i--)
				{
					if(!parent.GetChild(i - 1).gameObject.activeSelf)
					{
						index--;
					}
				}
			}
			return index;
		}

		public void ScrollToElement(GameObject element)
		{
			Transform elementTransform = element.transform;
			if (elementTransform.parent == scrollRect.content)
			{
				ScrollToIndex(GetIndex(element));
			}
		}

		public void ScrollToIndex(int index)
		{
			// Assumes row-major fill with Columns cells per row: index 7 with 3 columns gives row
			// 2, column 1.
			int row = Mathf.FloorToInt((float)index / (float)Columns);
			int column = index % Columns;
			
			ScrollToRow(row);
			ScrollToColumn(column);
		}

		public void ScrollToRow(float row)
		{
			_pendingScrollPosition.y = row;
			// The flag follows whether this axis can scroll, so a request on a disabled axis is
			// dropped.
			_pendingVerticalScroll = scrollRect.vertical;
		}

		public void ScrollToColumn(float column)
		{
			_pendingScrollPosition.x = column;
			_pendingHorizontalScroll = scrollRect.horizontal;
		}

		public void ScrollToLeft()
		{
			ScrollToColumn(ScrollPositionLeft);
		}

		public void ScrollToRight()
		{
			ScrollToColumn(Columns - 1);
		}

		public void ScrollToTop()
		{
			ScrollToRow(0);
		}

		public void ScrollToBottom()
		{
			ScrollToRow(Rows - 1);
		}

	}
}
