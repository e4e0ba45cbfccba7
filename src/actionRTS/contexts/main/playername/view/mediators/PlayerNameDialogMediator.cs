/*
 * Connects PlayerNameDialogView to the name-change flow. When the view raises SetPlayerName, the
 * mediator forwards the entered name through SetPlayerNameSignal. It then waits on
 * SetPlayerNameConfirmSignal for the outcome instead of getting a return value. On Success it
 * closes the dialog; any other status is turned into a localization key that the view shows as
 * error text. The subscriptions made in OnDialogRegister are undone in OnDialogRemove, so the two
 * methods must stay paired.
 */
using strange.extensions.mediation.impl;


using static Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Player;
using Gen.Com.Elroria.Rts.Commands.Requests.Player;
using Gen.Com.Elroria.Rts.Commands.Requests.Alliance;
using static Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork;

using com.elroria.actionRTS.contexts.main.alliances.controller.commands;
using com.elroria.actionRTS.contexts.main.alliances.controller.commands.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals;
using com.elroria.actionRTS.contexts.main.alliances.view.signals;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.playername.controller.signals;
using com.elroria.actionRTS.contexts.main.playername.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.playername.view.signals;
using com.elroria.actionRTS.contexts.main.playername.view.views;
using com.elroria.actionRTS.contexts.main.pointevents.view.views;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.vos;
using UnityEngine;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.balancing.gen.enums;
using strange.extensions.signal.impl;
using strange.extensions.dispatcher.api;

namespace com.elroria.actionRTS.contexts.main.playername.view.mediators
{
	/// <summary>
	/// Mediator for the <see cref="PlayerNameDialogView"/>.
	/// </summary>
	public class PlayerNameDialogMediator : DialogMediator<PlayerNameDialogView>
	{
		[Inject]
		public SetPlayerNameConfirmSignal SetPlayerNameConfirmSignal { get; set; }

		[Inject]
		public SetPlayerNameSignal SetPlayerNameSignal { get; set; }


		protected override void OnDialogRegister()
		{
			// The listener is added before the view is initialized, so a confirmation cannot
			// arrive before the mediator is listening. It must be removed again in OnDialogRemove,
			// or the signal would keep calling into this dialog after it is gone.
			SetPlayerNameConfirmSignal.AddListener(OnSetPlayerNameConfirm);

			View.SetPlayerName += OnSetPlayerName;

			// Init attaches the button and input listeners inside the view, so clicks only raise
			// SetPlayerName from this point on.
			View.Init();
		}


		protected override void OnDialogRemove()
		{
			SetPlayerNameConfirmSignal.RemoveListener(OnSetPlayerNameConfirm);

			View.SetPlayerName -= OnSetPlayerName;
		}

		/// <summary>
		/// Converts the error code into a loca key.
		/// </summary>
		/// <param name="requestStatus">The error code</param>
		/// <returns>Loca key</returns>
		private string GetErrorTextId(CommandStatusEnum requestStatus)
		{
			// Several statuses share one key, and unlisted statuses such as NameAlreadySet or
			// Failed fall through to the default key.
			switch (requestStatus)
			{
				case CommandStatusEnum.EmptyPlayerName:
				// An empty name, rejected locally by ValidateAction, shows the same text as a name
				// the server found too short.
				case CommandStatusEnum.NameTooShort:
					return "playerName_error_tooShort";

				case CommandStatusEnum.PlayerNameAlreadyExists:
					return "playerName_error_alreadyUsed";

				case CommandStatusEnum.UsedBadWord:
					return "playerName_error_badWord";

				case CommandStatusEnum.InvalidCharacter:
					return "playerName_error_invalidCharacters";

				case CommandStatusEnum.IsNumber:
					return "playerName_error_onlyNumbers";

				case CommandStatusEnum.NameTooLong:
					return "playerName_error_tooLong";

				// The empty string makes SetError clear the error text without focusing the input
				// field.
				case CommandStatusEnum.None:
					return string.Empty;

				default:
					return "playerName_error_invalidCharacters";
			}
		}


		/// <summary>
		/// Is called when the player tries to set its player name.
		/// </summary>
		/// <param name="playerName">Player name</param>
		private void OnSetPlayerName(string playerName)
		{
			// The dialog stays open here; whether it closes is decided only when the confirm
			// signal arrives.
			SetPlayerNameSignal.Dispatch(playerName);
		}


		/// <summary>
		/// Is called when the player name changed request is confirmed by the game server.
		/// </summary>
		/// <param name="vo">Signal view object</param>
		/// <param name="requestStatus">Set name status</param>
		private void OnSetPlayerNameConfirm(SetPlayerNameConfirmVo vo, CommandStatusEnum requestStatus)
		{
			switch (requestStatus)
			{
				case CommandStatusEnum.Success:
					// Only Success closes the dialog; every other status, including None, keeps it
					// open.
					Close();
					break;

				default:
					View.SetError(GetErrorTextId(requestStatus));
					break;
			}
		}
	}
}
