/*
 * Dispatches the "SERVER_CONNECT_SUCCESS" funnel step once the server confirms a login; the
 * injected login confirmation is available to the command but is not read in Execute.
 */
using com.elroria.Tracking.signals;
using com.elroria.network.vos;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
namespace com.elroria.actionRTS.contexts.main.controller.commands.dallaBex
{
	public class TrackClientLoggedInCommand : Command
	{
		[Inject]
		public TrackClientFunnelSignal TrackClientFunnelSignal
		{
			get;
			set;
		}

		[Inject]
		public NetworkLoginConfirmVO vo
		{
			get;
			set;
		}

		public override void Execute()
		{
			this.TrackClientFunnelSignal.Dispatch("SERVER_CONNECT_SUCCESS");
		}
	}
}
