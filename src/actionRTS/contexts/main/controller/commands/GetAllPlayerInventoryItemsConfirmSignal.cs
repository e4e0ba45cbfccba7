/*
 * StrangeIoC signal that hands its listeners a list of player inventory item value objects.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class GetAllPlayerInventoryItemsConfirmSignal : Signal<List<IPlayerInventoryItemVO>>
	{}
}
