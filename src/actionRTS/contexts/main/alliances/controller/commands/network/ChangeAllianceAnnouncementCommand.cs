/*
 * Sends a new alliance announcement, which goes into the request's InternalDescription field,
 * through the confirm-sync server command flow. On success it only copies the sent text into the
 * confirm VO, and it does not write the announcement into any local alliance state.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.network
{
	public class ChangeAllianceAnnouncementCommand : ConfirmActionSyncServerCommand<RequestChangeInternalAllianceDescriptionNetwork, ResponseChangeInternalAllianceDescriptionNetwork, ChangeAllianceAnnouncementConfirmSignal, ChangeAllianceAnnouncementConfirmVO>
	{
		[Inject]
		public IAllianceService AllianceService { get; set; }

		[Inject]
		public string NewAnnouncement { get; set; }

		/// <summary>
		/// The announcement comes from the injected NewAnnouncement rather than from the response,
		/// which this method does not read.
		/// </summary>
		protected override void OnSuccessfulResponse(ResponseChangeInternalAllianceDescriptionNetwork message, ChangeAllianceAnnouncementConfirmVO confirmVo)
		{
			confirmVo.Announcement = NewAnnouncement;
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.ChangeInternalAllianceDescription;
		}

		protected override RequestChangeInternalAllianceDescriptionNetwork ServerRequestParams()
		{
			// The same injected text is sent and later echoed into the confirm VO, so both always
			// match.
			return new RequestChangeInternalAllianceDescriptionNetwork { InternalDescription = NewAnnouncement };
		}
	}
}
