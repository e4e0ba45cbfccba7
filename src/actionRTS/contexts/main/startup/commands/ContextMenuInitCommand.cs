/*
 * Startup command that only calls Init on the injected context-menu service, and ends as soon as
 * that call returns.
 */
using com.elroria.actionRTS.commons.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
    public class ContextMenuInitCommand : Command
    {
        [Inject]
        public IContextMenuService ContextMenuService { get; set; }

        public override void Execute()
        {
            ContextMenuService.Init();
        }
    }
}
