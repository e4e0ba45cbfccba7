/*
 * Strange signal that carries one list of network entity updates to its listeners.
 */
using System.Collections.Generic;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.entities.signals
{
	public class GameEntityUpdateEntitiesSignal : Signal<List<DataEntityUpdateNetwork>> { }
}
