/*
 * Registers the point-event service and its signals as cross-context singletons, so every context
 * injects the same instances. It also binds CheckReceivedPointEventRewardsSignal to the command
 * that drains stored rewards.
 */
using com.elroria.actionRTS.contexts.main.pointevents.controller.commands;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.impl;
using com.elroria.actionRTS.contexts.main.pointevents.controller.signals;
using com.elroria.actionRTS.strangeioc;

namespace com.elroria.actionRTS.contexts.main.pointevents.config
{
	/// <summary>
	/// Configuration for point events.
	/// </summary>
	public class PointEventsConfig : StrangeConfig
	{
		protected override void SetupBindings(strange.extensions.injector.api.IInjectionBinder injectionBinder)
		{
			// All contexts share one PointEventService, so events added by the network command are
			// visible to the UI-side commands.
			injectionBinder.Bind<IPointEventService>().To<PointEventService>().ToSingleton().CrossContext();

			injectionBinder.Bind<PointEventAddedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<PointEventRemovedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<PointEventRewardsReceivedSignal>().ToSingleton().CrossContext();

			injectionBinder.Bind<CheckReceivedPointEventRewardsSignal>().ToSingleton().CrossContext();
		}


		protected override void SetupCommandBindings(strange.extensions.command.api.ICommandBinder commandBinder)
		{
			// Each dispatch of this signal runs CheckReceivedPointEventRewardsCommand.
			commandBinder.Bind<CheckReceivedPointEventRewardsSignal>().To<CheckReceivedPointEventRewardsCommand>();
		}
	}
}
