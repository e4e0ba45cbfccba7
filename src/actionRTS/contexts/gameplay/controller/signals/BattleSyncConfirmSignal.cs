/*
 * StrangeIoC signal that gives each listener a BattleSyncConfirmVo together with a
 * CommandStatusEnum, so the battle sync result arrives with its status.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class BattleSyncConfirmSignal : Signal<BattleSyncConfirmVo, CommandStatusEnum>
	{}
}
