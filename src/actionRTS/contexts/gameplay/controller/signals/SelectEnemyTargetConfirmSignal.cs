/*
 * StrangeIoC signal carrying a SelectEnemyTargetConfirmVO with path, target, status and error.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class SelectEnemyTargetConfirmSignal : Signal<SelectEnemyTargetConfirmVO>
	{}
}
