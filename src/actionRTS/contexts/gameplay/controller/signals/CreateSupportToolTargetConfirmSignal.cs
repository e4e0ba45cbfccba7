/*
 * StrangeIoC signal carrying a CreateSupportToolTargetConfirmVO, which holds the tool id, centre
 * tile and affected tiles.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class CreateSupportToolTargetConfirmSignal : Signal<CreateSupportToolTargetConfirmVO>
	{
	}
}
