/*
 * Scroll callback with the scroller, a Vector2 value and a float scroll position.
 */
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);
}
