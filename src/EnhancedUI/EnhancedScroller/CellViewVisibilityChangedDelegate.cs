/*
 * Callback that passes a cell view whose visibility has changed.
 */
namespace EnhancedUI.EnhancedScroller
{
	public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);
}
