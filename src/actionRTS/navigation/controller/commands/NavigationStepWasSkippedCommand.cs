/*
 * Marks the head step as skipped, so NavigationActionFinishedCommand reports its
 * SkippedTrackingName. It expects a pending step, since CurrentStep is null on an empty queue.
 */
using com.elroria.actionRTS.navigation.controller.services;
using com.elroria.actionRTS.tutorial.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.navigation.controller.commands
{
    public class NavigationStepWasSkippedCommand : Command
    {
        [Inject]
        public INavigationHandlerService NavigationService { get; set; }

        [Inject]
        public ITutorialService TutorialService { get; set; }

        public override void Execute()
        {
            NavigationService.CurrentStep.WasSkipped = true;
        }
    }
}
