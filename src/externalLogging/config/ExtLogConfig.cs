/*
 * Registers the external-logging parts with StrangeIoC. Both signals, the model and the service
 * are singletons, so every command shares one ExtLogModel and the duplicate check sees the last
 * log sent. Each signal then triggers its matching command, which gets the signal's payload by
 * injection.
 */
using com.elroria.actionRTS.strangeioc;
using com.elroria.externalLogging.controller;
using com.elroria.externalLogging.controller.services;
using com.elroria.externalLogging.controller.services.impl;
using com.elroria.externalLogging.model;
using com.elroria.externalLogging.signals;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.externalLogging.config
{
	public class ExtLogConfig : StrangeConfig
	{
		protected override void SetupBindings(IInjectionBinder injectionBinder)
		{
			injectionBinder.Bind<SendExtLogMessageSignal>().ToSingleton();
			injectionBinder.Bind<LogVersionCheckSignal>().ToSingleton();
			
			injectionBinder.Bind<ExtLogModel>().ToSingleton();
			
			injectionBinder.Bind<IExtLogService>().To<ExtLogService>().ToSingleton();
		}

		protected override void SetupCommandBindings(ICommandBinder commandBinder)
		{
			commandBinder.Bind<SendExtLogMessageSignal>().To<SendExtLogMessageCommand>();
			commandBinder.Bind<LogVersionCheckSignal>().To<LogVersionCheckCommand>();
		}
	}
}
