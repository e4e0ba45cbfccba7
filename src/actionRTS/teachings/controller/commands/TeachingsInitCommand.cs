/*
 * Command that calls Init on the injected teachings service when executed.
 */
using com.elroria.actionRTS.teachings.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.teachings.controller.commands
{
    public class TeachingsInitCommand : Command
    {
        [Inject]
        public ITeachingsService TutorialService { get; set; }

        public override void Execute()
        {
            TutorialService.Init();
        }
    }
}
