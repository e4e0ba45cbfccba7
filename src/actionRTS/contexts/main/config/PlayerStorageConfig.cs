/*
 * Registers the two signals for applying a storage item to a unit as cross-context singletons, and
 * runs ApplyStorageItemToUnitServerCommand when the request signal is dispatched. The Confirm
 * signal has no command here, so dispatching it only reaches listeners added to the shared
 * instance.
 */
using com.elroria.actionRTS.contexts.main.controller.commands.network;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.strangeioc;

using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class PlayerStorageConfig : StrangeConfig
    {
        public PlayerStorageConfig()
        { }

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            injectionBinder.Bind<ApplyStorageItemToUnitSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ApplyStorageItemToUnitConfirmSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<ApplyStorageItemToUnitSignal>().To<ApplyStorageItemToUnitServerCommand>();
        }
    }
}
