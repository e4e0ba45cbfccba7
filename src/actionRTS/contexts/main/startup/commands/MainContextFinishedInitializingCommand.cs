/*
 * Flags the main context as ready by setting IsReady on the entry point singleton's context.
 */
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
    public class MainContextFinishedInitializingCommand : Command
    {
        public override void Execute()
        {
            MainContextEntryPoint.Instance.mainContext.IsReady = true;
        }
    }
}
