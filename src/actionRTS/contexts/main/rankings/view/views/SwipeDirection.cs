/*
 * Swipe directions as bit flags, so values can be combined and tested with bitwise operators.
 */
using System;

namespace com.elroria.actionRTS.contexts.main.rankings.view.views
{
	[Flags]
	public enum SwipeDirection
	{
		Left = 1,
		Right = 2,
		Up = 4,
		/// <summary>
		/// Down is 16, so Vertical is 4 | 16 = 20 and All is 3 | 20 = 23.
		/// </summary>
		Down = 16,
		Horizontal = Left | Right,
		Vertical = Up | Down,
		All = Horizontal | Vertical
	}
}
