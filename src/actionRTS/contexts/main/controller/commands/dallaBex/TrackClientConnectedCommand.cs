/*
 * Declares a command that is given the client funnel signal and the game entity service by
 * injection, but its Execute method does no work, so running it has no effect.
 */
using com.elroria.Tracking.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.entities;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
namespace com.elroria.actionRTS.contexts.main.controller.commands.dallaBex
{
	public class TrackClientConnectedCommand : Command
	{
		[Inject]
		public TrackClientFunnelSignal TrackClientFunnelSignal
		{
			get;
			set;
		}

		[Inject]
		public IGameEntityService GameEntityService
		{
			get;
			set;
		}

		public override void Execute()
		{
		}
	}
}
