/*
 * Founds a new alliance through the confirm-sync server command flow. For a paid founding,
 * ValidateAction first compares the founding cost with the player's hard currency and stores any
 * shortfall, which HandleValidationError copies into the confirm VO for the caller. On success,
 * the response's alliance and the founder's rank go into the alliance service, with the member
 * count set to 1. The first alliance entity update is assigned, and the chat service gets an empty
 * first sync. A paid founding also triggers a resource refresh. Server name and description
 * rejections map to specific statuses, and unknown codes become UnmappedStatusCode.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Request.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.contexts.main.controller.utils;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.alliances.model;
using Gen.Com.Elroria.Rts.Entities;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class FoundAllianceServerCommand : ConfirmActionSyncServerCommand<RequestCreateAllianceNetwork, ResponseCreateAllianceNetwork, FoundAllianceConfirmSignal, FoundAllianceConfirmVO>
	{
		/// <summary>
		/// Set in ValidateAction and read in HandleValidationError; it can be zero or negative when
		/// the player has enough.
		/// </summary>
		private long missingHardCurrency;

		[Inject]
		public IAllianceChatService AllianceChatService { get; set; }
		[Inject]
		public IAllianceService AllianceService { get; set; }
		[Inject]
		public IGameEntityService GameEntityService { get; set; }
		[Inject]
		public FoundAllianceVo Params { get; set; }
		[Inject]
		public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }

		/// <summary>
		/// Copies the stored shortfall whatever requestStatus is, so the VO value is only
		/// meaningful for NotEnoughHardCurrency.
		/// </summary>
		protected override void HandleValidationError(CommandStatusEnum requestStatus, FoundAllianceConfirmVO confirmVo)
		{
			confirmVo.MissingHardCurrency = missingHardCurrency;
		}

		/// <summary>
		/// Unlike the other alliance commands here, unlisted codes do not fall back to the base
		/// mapping but become UnmappedStatusCode.
		/// </summary>
		protected override CommandStatusEnum MapServerError(DataStatusCodeNetwork.DataStatusCodeType dataStatusCodeType)
		{
			switch (dataStatusCodeType)
			{
				case DataStatusCodeNetwork.DataStatusCodeType.NAME_ALREADY_TAKEN:
					return CommandStatusEnum.NameAlreadyExists;
				case DataStatusCodeNetwork.DataStatusCodeType.USED_BADWORD:
					return CommandStatusEnum.NameUsedBadWord;
				case DataStatusCodeNetwork.DataStatusCodeType.INVALID_CHARACTER:
					return CommandStatusEnum.NameContainsInvalidCharacter;
				case DataStatusCodeNetwork.DataStatusCodeType.IS_NUMBER:
					return CommandStatusEnum.NameIsNumber;
				case DataStatusCodeNetwork.DataStatusCodeType.TOO_LONG:
					return CommandStatusEnum.NameTooLong;
				case DataStatusCodeNetwork.DataStatusCodeType.TOO_SHORT:
					return CommandStatusEnum.NameTooShort;
				case DataStatusCodeNetwork.DataStatusCodeType.NOT_ENOUGH_HARD_CURRENCY:
					return CommandStatusEnum.NotEnoughHardCurrency;
				case DataStatusCodeNetwork.DataStatusCodeType.USED_BADWORD_IN_TEXT:
					return CommandStatusEnum.DescriptionUsedBadWord;
				default:
					return CommandStatusEnum.UnmappedStatusCode;
			}
		}

		/// <summary>
		/// The rank comes from the response's AllianceMember entry, which is the founder's own
		/// membership.
		/// </summary>
		protected override void OnSuccessfulResponse(ResponseCreateAllianceNetwork message, FoundAllianceConfirmVO confirmVo)
		{
			AllianceService.UpdateAllianceInformation(message.Alliance.AllianceId, message.Alliance.AllianceName, message.Alliance.ExternalDescription, message.AllianceMember.RankId);
			// Set directly to 1 instead of being read from the response, since the founder is the
			// only member.
			AllianceService.AllianceMemberCount = 1;

			// As in FirstSyncAlliance, only the first ALLIANCE update is assigned.
			for (int i = 0; i < message.EntityUpdates.Count; ++i)
			{
				Gen.Com.Elroria.Warlands.Protocol.Data.DataEntityUpdateNetwork entityUpdate = message.EntityUpdates[i];
				if (entityUpdate.EntityToken.Type.Value == DataEntityTypeNetwork.DataEntityTypeType.ALLIANCE)
				{
					AllianceService.AssignAllianceEntity(entityUpdate);
					break;
				}
			}

			//received messages can't exist yet, as they're received after the first sync form for the new alliance is completed, we need this to init information in the service, like last seen message id, unseen messages count etc.
			var messages = new List<IAllianceChatMessageModel>(20);
			AllianceChatService.FirstSyncChatMessages(messages);

			// Free foundings cost nothing, so only paid ones ask for a resource refresh.
			if (!Params.CreateForFree)
			{
				ResourcesChangedProxySignal.Dispatch(); //server response does not contain amount or detailed information about gems paid
			}

			// The name is taken from the request parameters, not from the response's alliance.
			confirmVo.AllianceName = Params.Name;
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.CreateAlliance;
		}

		protected override RequestCreateAllianceNetwork ServerRequestParams()
		{
			return new RequestCreateAllianceNetwork
			{
				AllianceName = Params.Name,
				CreateForFree = Params.CreateForFree,
				ExternalDescription = Params.Description
			};
		}

		/// <summary>
		/// Free foundings skip every check and return true directly; the base validation is not
		/// called either way.
		/// </summary>
		protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
		{
			if (!Params.CreateForFree)
			{
				var ownPlayer = GameEntityService.GetOwnPlayer();
				// With no own player it returns false but leaves requestStatus unchanged.
				if(ownPlayer == null)
				{
					return false;
				}
				// Example: cost 500 and 320 hard currency give 180 missing, so the request is
				// refused; cost 500 and 600 held give -100, and it goes ahead.
				missingHardCurrency = AllianceService.GetAllianceFoundingCost() - ownPlayer.GetHardCurrency();
				if (missingHardCurrency > 0)
				{

					requestStatus = CommandStatusEnum.NotEnoughHardCurrency;
					return false;
				}
			}
			return true;
		}
	}
}
