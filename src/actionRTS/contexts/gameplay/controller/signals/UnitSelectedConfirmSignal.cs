/*
 * StrangeIoC signal that passes an IUnitModel and a List of IWeapon as two arguments.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class UnitSelectedConfirmSignal : Signal<IUnitModel, List<IWeapon>>
	{
	}
}
