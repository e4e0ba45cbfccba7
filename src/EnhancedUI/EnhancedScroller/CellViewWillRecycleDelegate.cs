/*
 * Callback that passes a cell view that is about to be recycled.
 */
namespace EnhancedUI.EnhancedScroller
{
	public delegate void CellViewWillRecycleDelegate(EnhancedScrollerCellView cellView);
}
