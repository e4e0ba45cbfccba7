/*
 * StrangeIoC signal carrying a GetMapModelConfirmVO with the map, battle type, difficulty and star
 * count.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class GetMapModelConfirmSignal : Signal<GetMapModelConfirmVO>
	{
	}
}
