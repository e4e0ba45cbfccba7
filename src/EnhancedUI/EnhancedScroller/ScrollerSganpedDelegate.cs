/*
 * Snap callback giving the scroller plus a cell index and a data index.
 */
using EnhancedUI.EnhancedScroller;

namespace EnhancedUI.EnhancedScroller
{
	public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex);
}
