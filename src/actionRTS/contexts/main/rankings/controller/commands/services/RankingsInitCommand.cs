/*
 * Calls Init on the injected rankings service; in RankingsService this rebuilds the bracket list
 * from balancing data.
 */
using strange.extensions.command.impl;
using strange.framework.api;
using com.elroria.actionRTS.contexts.main.rankings.services;

namespace com.elroria.actionRTS.contexts.main.rankings.controller.commands.services
{
    public class RankingsInitCommand : Command
    {
        [Inject]
        public IRankingsService RankingsService { get; set; }

        public override void Execute()
        {
            RankingsService.Init();
        }
    }
}
