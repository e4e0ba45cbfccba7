/*
 * Holds the UI-only bindings for point events. It registers two dialog-opening signals as
 * singletons local to this context and routes them to their commands. It also routes the
 * cross-context reward signal to the reward dialog command and pairs each point-event view with
 * its mediator.
 */
using com.elroria.actionRTS.contexts.main.pointevents.controller.commands;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.impl;
using com.elroria.actionRTS.contexts.main.pointevents.controller.signals;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators;
using com.elroria.actionRTS.contexts.main.pointevents.view.views;
using com.elroria.actionRTS.strangeioc;

namespace com.elroria.actionRTS.contexts.main.pointevents.config
{
	/// <summary>
	/// User Interface only configuration for Point Events
	/// </summary>
	public class UIPointEventsConfig : StrangeConfig
	{
		protected override void SetupBindings(strange.extensions.injector.api.IInjectionBinder injectionBinder)
		{
			// Unlike the bindings in PointEventsConfig, these have no CrossContext, so they are
			// shared only within this context.
			injectionBinder.Bind<OpenPointEventDialogSignal>().ToSingleton();
			injectionBinder.Bind<OpenEventStreamDialogSignal>().ToSingleton();
		}


		protected override void SetupCommandBindings(strange.extensions.command.api.ICommandBinder commandBinder)
		{
			commandBinder.Bind<OpenPointEventDialogSignal>().To<OpenPointEventDialogCommand>();
			commandBinder.Bind<OpenEventStreamDialogSignal>().To<OpenEventStreamDialogCommand>();
			// PointEventRewardsReceivedSignal is bound as a singleton in PointEventsConfig. Here,
			// each dispatch, such as each one made by CheckReceivedPointEventRewardsCommand, runs
			// OpenPointEventRewardDialogCommand with the dispatched VO injected.
			commandBinder.Bind<PointEventRewardsReceivedSignal>().To<OpenPointEventRewardDialogCommand>();
		}


		protected override void SetupMediatorBindings(strange.extensions.mediation.api.IMediationBinder mediationBinder)
		{
			mediationBinder.Bind<EventStreamDialogView>().To<EventStreamDialogMediator>();
			mediationBinder.Bind<PointEventIconView>().To<PointEventIconMediator>();
			mediationBinder.Bind<PointEventDialogView>().To<PointEventDialogMediator>();
			mediationBinder.Bind<PointEventRewardDialogView>().To<PointEventRewardDialogMediator>();
		}
	}
}
