/*
 * Gesture kinds used as keys when registering input callbacks; 30 of the 38 members come in
 * one-finger and two-finger pairs. Values follow declaration order, so inserting a member shifts
 * every later value.
 */
namespace com.elroria.actionRTS.input.enums
{
	public enum Touches
	{
		Cancel,
		Cancel2Fingers,
		DoubleTap,
		DoubleTap2Fingers,
		Drag,
		DragEnd,
		Drag2Fingers,
		DragEnd2Fingers,
		DragStart,
		DragStart2Fingers,
		LongTap,
		LongTap2Fingers,
		LongTapEnd,
		LongTapEnd2Fingers,
		LongTapStart,
		LongTapStart2Fingers,
		OverUiElement,
		Pinch,
		PinchEnd,
		PinchIn,
		PinchOut,
		SimpleTap,
		SimpleTap2Fingers,
		Swipe,
		Swipe2Fingers,
		SwipeEnd,
		SwipeEnd2Fingers,
		SwipeStart,
		SwipeStart2Fingers,
		TouchDown,
		TouchDown2Fingers,
		TouchStart,
		TouchStart2Fingers,
		TouchUp,
		TouchUp2Fingers,
		Twist,
		TwistEnd,
		UiElementTouchUp
	}
}
