/*
 * Peeks at the head of the navigation queue without removing it. A pending step is sent through
 * NavigationPerformActionsSignal, and an empty queue sends NavigationFinishedSignal instead.
 * Removal happens only in NavigationActionFinishedCommand, so running this again first sends the
 * same step again.
 */
using com.elroria.actionRTS.navigation.controller.services;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.navigation.signals;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.navigation.controller.commands
{
    public class NavigationCheckCommand : Command
    {
        [Inject]
        public NavigationPerformActionsSignal PerformActionsSignal { get; set; }
        [Inject]
        public NavigationFinishedSignal NavigationFinishedSignal { get; set; }
        [Inject]
        public INavigationHandlerService NavigationService { get; set; }


        public override void Execute()
        {
            NavigationStepModel step = NavigationService.CurrentStep;
            if (step != null)
            {
                PerformActionsSignal.Dispatch(step);
            }
            else
            {
                NavigationFinishedSignal.Dispatch();
            }
        }
    }
}
