/*
 * Mutable request payload for a server cheat. The constructor presets CheatName and CheatType, and
 * callers fill in the entity token, property, value and parameter. Callback receives the data
 * status code and the cheat response.
 */
using System;
using com.elroria.gameEntity.model;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;

namespace com.elroria.actionRTS.contexts.main.signals.vos
{
	public class ServerCheatVO
	{
		public ServerCheatVO()
		{
			CheatName = "setproperty";
			CheatType = "add";
		}
		
		public string CheatName { get; set; }

		public string CheatType { get; set; }

		public IGameEntityToken GameEntityToken { get; set; }
		
		public string CheatProperty { get; set; }
		
		public string CheatValue { get; set; }
		
		public string CheatParam { get; set; }

		public Action<DataStatusCodeNetwork.DataStatusCodeType, ResponseCheatNetwork> Callback { set; get; }
	}
}
