/*
 * StrangeIoC signal carrying only a BattleSyncConfirmVo, without the status that
 * BattleSyncConfirmSignal adds.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class OpenBattleDetailDialogSignal : Signal<BattleSyncConfirmVo>
	{}
}
