using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.playername.controller.signals.network.vos;
using com.elroria.actionRTS.entities;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.playername.controller.signals
{
	/// <summary>
	/// Signal that is dispatched after the player
	/// name change request was completed on the game server.
	/// 
	/// It contains the SetPlayerNameConfirmVo as parameter and
	/// the error code of the execution 
	/// </summary>
	public class SetPlayerNameConfirmSignal : Signal<SetPlayerNameConfirmVo, CommandStatusEnum>
	{
	}
}
