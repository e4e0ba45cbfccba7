/*
 * Command that hands tutorial setup to the injected tutorial service, whose Init loads the
 * chapters and queues the unseen steps.
 */
using com.elroria.actionRTS.dao;
using strange.extensions.command.impl;
using com.elroria.actionRTS.tutorial.controller.services;

namespace com.elroria.actionRTS.tutorial.controller.commands
{
    public class TutorialInitCommand : Command
    {
        [Inject]
        public ITutorialService TutorialService { get; set; }

        public override void Execute()
        {
            TutorialService.Init();
        }
    }
}
