/*
 * StrangeIoC signal carrying an UpdateUnitPanelConfirmVO, which holds the unit list and the
 * spawn-limit flag.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class UpdateUnitPanelConfirmSignal : Signal<UpdateUnitPanelConfirmVO>
	{}
}
