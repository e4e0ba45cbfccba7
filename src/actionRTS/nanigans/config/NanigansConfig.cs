/*
 * Registers this feature's StrangeIoC bindings on top of the base StrangeConfig ones. The base
 * bindings run first, then these add to them. TrackNanigansRegistrationSignal becomes a shared
 * singleton, and each of the two signals is mapped to the command that runs when it is dispatched.
 */
using com.elroria.actionRTS.nanigans.controller;
using com.elroria.actionRTS.nanigans.signals;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.nanigans.config
{
    public class NanigansConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            injectionBinder.Bind<TrackNanigansRegistrationSignal>().ToSingleton();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<NanigansPINGInitSignal>().To<NanigansPINGInitCommand>();
            commandBinder.Bind<TrackNanigansRegistrationSignal>().To<TrackNanigansRegistrationCommand>();
        }
    }
}
