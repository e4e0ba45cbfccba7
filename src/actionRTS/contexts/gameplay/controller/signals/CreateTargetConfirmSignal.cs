/*
 * StrangeIoC signal carrying a CreateTargetConfirmVO with the path, status and enemy reactions.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class CreateTargetConfirmSignal : Signal<CreateTargetConfirmVO>
	{
	}
}
