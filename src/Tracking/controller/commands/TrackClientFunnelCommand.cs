/*
 * Fills a client funnel tracking event with the injected game state name, and bumps the session
 * counter each time a payload is built.
 */
namespace com.elroria.Tracking.controller.commands
{
	using com.elroria.actionRTS.contexts.main.model;

	using Elroria.Core.Tracking;

	public class TrackClientFunnelCommand : ATrackingCommand<ClientFunnel>
	{
		[Inject]
		public string GameState { get; set; }

		protected override void AddPayloadValues(ClientFunnel trackingEvent)
		{
			// track the total gamestate changes of one session
			StaticSessionModel.GameStateCount++;
			trackingEvent.Gamestate_name = GameState;
		}
	}
}
