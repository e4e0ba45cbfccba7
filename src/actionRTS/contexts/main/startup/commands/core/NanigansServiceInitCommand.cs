/*
 * Fetches the Nanigans service from Modularity, binds that same instance cross-context for
 * injection, then initializes it.
 */
using Core.Modularity;
using Core.Nanigans;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands.core
{
    public class NanigansServiceInitCommand : Command
    {
		public override void Execute()
        {
            INanigansService nanigansServices = Modularity.GetService<INanigansService>();

            injectionBinder.Bind<INanigansService>().To(nanigansServices).CrossContext();

            nanigansServices.Init();
        }
    }
}
