/*
 * Completes the current navigation step. It pops the step from the head of the queue held by
 * INavigationHandlerService, reports a funnel tracking name for it, and hands it back to the
 * tutorial or teachings service matching its source. An empty queue is logged as an error and
 * nothing else happens.
 */
using com.elroria.actionRTS.navigation.controller.services;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.tutorial.controller.services;
using com.elroria.ggLog;
using com.elroria.Tracking.signals;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.navigation.controller.commands
{
    public class NavigationActionFinishedCommand : Command
    {
        [Inject]
        public INavigationHandlerService NavigationService { get; set; }

        [Inject]
        public ITutorialService TutorialService { get; set; }

        [Inject]
        public ITeachingsService TeachingsService { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        public override void Execute()
        {
            NavigationStepModel step = NavigationService.RemoveCurrentStep();

            if (step == null)
            {
                GGLog.LogError("Trying to remove an inexisting navigation step", LogMessageType.GameLogic);
                return;
            }

            // A skipped step with a SkippedTrackingName reports that name. A skipped step without
            // one falls back to TrackingName. A step with neither name reports nothing.
            if (step.WasSkipped && step.SkippedTrackingName != null)
            {
                TrackClientFunnelSignal.Dispatch(step.SkippedTrackingName);
            }
            else if (!string.IsNullOrEmpty(step.TrackingName))
            {
                TrackClientFunnelSignal.Dispatch(step.TrackingName);
            }

            // after a step is finished by the player, tell services that handle navigation steps that the step has finished
            switch (step.Source)
            {
                // Steps from any other source get no callback, so they are only removed and
                // tracked.
                case NavigationActionSource.Tutorial:
                    TutorialService.StepFinished(step);
                    break;
                case NavigationActionSource.Teaching:
                    TeachingsService.StepFinished(step);
                    break;
            }
        }
    }
}
