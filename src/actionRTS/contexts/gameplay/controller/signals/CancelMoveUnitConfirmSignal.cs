/*
 * StrangeIoC signal without arguments; listeners learn only that it was dispatched.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class CancelMoveUnitConfirmSignal : Signal
	{

		public CancelMoveUnitConfirmSignal()
		{
		}
	}
}
