/*
 * StrangeIoC signal carrying a SpawnUnitConfirmVO with cost, status and the spawned unit.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class SpawnUnitConfirmSignal : Signal<SpawnUnitConfirmVO>
	{
	}
}
