/*
 * StrangeIoC signal carrying a list of LogicActionModel, kept apart from MoveUnitConfirmSignal,
 * which has the same payload, by its own type.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class AttackEnemyTargetConfirmSignal : Signal<List<LogicActionModel>>
	{
	}
}
