/*
 * StrangeIoC signal that hands listeners an IList of IWeapon as its only argument.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class GetAllWeaponsThatCanShootUnitConfirmSignal : Signal<IList<IWeapon>>
	{
	}
}
