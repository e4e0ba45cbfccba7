/*
 * Declares a payload-free StrangeIoC signal; listeners are matched by its type alone.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class GoogleGameServiceShowAchievementsUISignal : Signal
	{
	}
}
