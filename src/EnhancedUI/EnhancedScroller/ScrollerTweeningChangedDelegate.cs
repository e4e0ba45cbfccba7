/*
 * Callback with the scroller and a flag for whether it is now tweening.
 */
using EnhancedUI.EnhancedScroller;

namespace EnhancedUI.EnhancedScroller
{
	public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);
}
