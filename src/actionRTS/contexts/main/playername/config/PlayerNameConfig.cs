/*
 * Binds the player name signals as cross-context singletons and runs the server command whenever a
 * name is set.
 */
using com.elroria.actionRTS.strangeioc;

using strange.extensions.command.api;
using strange.extensions.injector.api;

using com.elroria.actionRTS.contexts.main.playername.view.signals;
using com.elroria.actionRTS.contexts.main.playername.controller.signals;
using com.elroria.actionRTS.contexts.main.playername.controller.commands.network;

namespace com.elroria.actionRTS.contexts.main.playername.config
{
    public class PlayerNameConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<SetPlayerNameSignal>().ToSingleton().CrossContext();
            // The confirm signal gets no command here; it is bound so that any context can inject
            // the same instance and listen to it.
            injectionBinder.Bind<SetPlayerNameConfirmSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            commandBinder.Bind<SetPlayerNameSignal>().To<SetPlayerNameServerCommand>();
        }
    }
}
