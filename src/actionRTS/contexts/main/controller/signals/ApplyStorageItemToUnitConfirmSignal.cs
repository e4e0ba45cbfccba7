/*
 * StrangeIoC signal carrying an empty confirmation value object together with a command status
 * enum.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class ApplyStorageItemToUnitConfirmSignal : Signal<EmptyConfirmVo, CommandStatusEnum>
	{}
}
