using Extensions.External.DallaBex.messageHandling.controller.commands.@base;

using static Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork;
using static Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Player;
using Gen.Com.Elroria.Rts.Commands.Requests.Player;

using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.playername.controller.signals;
using com.elroria.actionRTS.contexts.main.playername.controller.signals.network.vos;

using com.elroria.actionRTS.entities;

namespace com.elroria.actionRTS.contexts.main.playername.controller.commands.network
{
	/// <summary>
	/// A ServerCommand to set the player's name on the game server.
	/// </summary>
	public class SetPlayerNameServerCommand : ConfirmActionSyncServerCommand<RequestSetPlayerNameNetwork, ResponseSetPlayerNameNetwork, SetPlayerNameConfirmSignal, SetPlayerNameConfirmVo>
	{
		/// <summary>
		/// Both properties are filled by injection before the command runs; PlayerName is the raw
		/// text the player typed in the dialog.
		/// </summary>
		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		[Inject]
		public string PlayerName { get; set; }


		/// <summary>
		/// Maps server response codes to client response codes.
		/// Custom CommandStatus can be used via Inject attribute.
		/// </summary>
		/// <param name="dataStatusCodeType">Server DataStatusCodeType</param>
		/// <returns><see cref="CommandStatusEnum"/></returns>
		protected override CommandStatusEnum MapServerError(DataStatusCodeType dataStatusCodeType)
		{
			// Only the seven name-rule codes get their own client status. Any other server code
			// becomes Failed, which the dialog shows with its fallback error text.
			switch (dataStatusCodeType)
			{
				case DataStatusCodeType.NAME_ALREADY_TAKEN:
					return CommandStatusEnum.PlayerNameAlreadyExists;
				case DataStatusCodeType.NAME_ALREADY_SET:
					return CommandStatusEnum.NameAlreadySet;
				case DataStatusCodeType.USED_BADWORD:
					return CommandStatusEnum.UsedBadWord;
				case DataStatusCodeType.INVALID_CHARACTER:
					return CommandStatusEnum.InvalidCharacter;
				case DataStatusCodeType.IS_NUMBER:
					return CommandStatusEnum.IsNumber;
				case DataStatusCodeType.TOO_LONG:
					return CommandStatusEnum.NameTooLong;
				case DataStatusCodeType.TOO_SHORT:
					return CommandStatusEnum.NameTooShort;
				default:
					return CommandStatusEnum.Failed;
			}
		}


		/// <summary>
		/// Gets called after the server accepted the set player name request.
		/// </summary>
		/// <param name="responseMessage">Set player name response</param>
		/// <param name="confirmVo">ViewObject to be polulated. (Sent out via SetPlayerNameConfirmSignal.)</param>
		protected override void OnSuccessfulResponse(ResponseSetPlayerNameNetwork responseMessage, SetPlayerNameConfirmVo confirmVo)
		{
			// The own player may not be loaded yet. In that case only the confirm object carries
			// the new name.
			PlayerEntity ownPlayer = GameEntityService.GetOwnPlayer();
			if (ownPlayer != null)
			{
				// The name the server sends back is stored, not the requested one, so the client
				// keeps the server's version of the name.
				ownPlayer.Name = responseMessage.PlayerName;
			}

			confirmVo.Name = responseMessage.PlayerName;
		}


		protected override DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandType.SetPlayerName;
		}


		protected override RequestSetPlayerNameNetwork ServerRequestParams()
		{
			// The name is sent exactly as typed, with no trimming; the server does all rule checks
			// except the empty check.
			return new RequestSetPlayerNameNetwork() { NewName = PlayerName };
		}


		/// <summary>
		/// Validates the command.
		/// </summary>
		/// <param name="requestStatus">The request status.</param>
		/// <returns>
		/// true if the command can be executed otherwise false.
		/// </returns>
		protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
		{
			// Null or empty input is rejected before any request is sent. The dialog shows this
			// with the same text as a name that is too short.
			if (string.IsNullOrEmpty(PlayerName))
			{
				requestStatus = CommandStatusEnum.EmptyPlayerName;
				return false;
			}

			return true;
		}
	}
}
