/*
 * Data source for the scroller: how many cells there are, the size for each data index, and the
 * view for a given data index and cell index.
 */
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	public interface IEnhancedScrollerDelegate
	{
		int GetNumberOfCells(EnhancedScroller scroller);

		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);

		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}
}
