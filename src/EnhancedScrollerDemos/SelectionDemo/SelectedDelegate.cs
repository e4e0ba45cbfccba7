/*
 * Callback that passes the EnhancedScrollerCellView involved in a selection.
 */
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.SelectionDemo
{
	public delegate void SelectedDelegate(EnhancedScrollerCellView cellView);
}
