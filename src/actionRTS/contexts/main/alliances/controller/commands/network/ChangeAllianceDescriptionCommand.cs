/*
 * Changes the alliance's public description, sent as ExternalDescription, through the confirm-sync
 * server command flow. A bad-word rejection from the server becomes its own client status. On
 * success the text is stored in the alliance service and in the confirm VO, so local state changes
 * only after the server accepts it.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class ChangeAllianceDescriptionCommand : ConfirmActionSyncServerCommand<RequestChangeExternalAllianceDescriptionNetwork, ResponseChangeExternalAllianceDescriptionNetwork, ChangeAllianceDescriptionConfirmSignal, ChangeAllianceDescriptionConfirmVO>
	{
		[Inject]
		public IAllianceService AllianceService { get; set; }

		[Inject]
		public string NewDescription { get; set; }

		/// <summary>
		/// Only USED_BADWORD_IN_TEXT gets a specific status here; every other code goes to the base
		/// mapping.
		/// </summary>
		protected override CommandStatusEnum MapServerError(DataStatusCodeNetwork.DataStatusCodeType dataStatusCodeType)
		{
			switch (dataStatusCodeType)
			{
				case DataStatusCodeNetwork.DataStatusCodeType.USED_BADWORD_IN_TEXT:
					return CommandStatusEnum.UsedBadWord;
				default:
					return base.MapServerError(dataStatusCodeType);
			}
		}

		/// <summary>
		/// Uses the injected NewDescription for both the VO and the service, because the response
		/// itself is not read.
		/// </summary>
		protected override void OnSuccessfulResponse(ResponseChangeExternalAllianceDescriptionNetwork message, ChangeAllianceDescriptionConfirmVO confirmVo)
		{
			confirmVo.Description = NewDescription;
			AllianceService.SetAllianceDescription(NewDescription);
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.ChangeExternalAllianceDescription;
		}

		protected override RequestChangeExternalAllianceDescriptionNetwork ServerRequestParams()
		{
			// ExternalDescription is the same field that FirstSyncAlliance and alliance founding
			// read back into the service's alliance information.
			return new RequestChangeExternalAllianceDescriptionNetwork { ExternalDescription = NewDescription };
		}
	}
}
