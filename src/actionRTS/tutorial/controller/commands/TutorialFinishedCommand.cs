/*
 * Runs when the tutorial ends. It reports completion to the tracking signals and raises the
 * TutorialFinished teaching event. It then triggers the prime-time, prime-days and private-offer
 * chest checks.
 */
using strange.extensions.command.impl;
using com.elroria.actionRTS.teachings.signals;
using com.elroria.actionRTS.teachings.enums;
using com.elroria.actionRTS.contexts.main.controller.signals;

namespace com.elroria.actionRTS.tutorial.controller.commands
{
    public class TutorialFinishedCommand : Command
    {
        [Inject]
        public com.elroria.tune.signals.TuneTrackTutorialCompleteSignal TuneTrackTutorialCompleteSignal { get; set; }

        [Inject]
        public com.elroria.Tracking.signals.TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        [Inject]
        public TeachingGameEventSignal TeachingGameEventSignal { get; set; }

        [Inject]
        public CheckPrimeDaysSignal CheckPrimeDaysSignal { get; set; }

        [Inject]
        public CheckPrimeTimeSignal CheckPrimeTimeSignal { get; set; }

        [Inject]
        public com.elroria.actionRTS.privateoffers.signals.CheckPrivateOfferChestSignal CheckPrivateOfferChestSignal { get; set; }

        /// <summary>
        /// Signals are dispatched in this order, so listeners of the teaching event run before the
        /// prime-time, prime-days and private-offer checks start. The funnel step is always
        /// recorded under the fixed name TUTORIAL_END.
        /// </summary>
        public override void Execute()
        {
            TuneTrackTutorialCompleteSignal.Dispatch();
            TrackClientFunnelSignal.Dispatch("TUTORIAL_END");
            TeachingGameEventSignal.Dispatch(TeachingGameEvent.TutorialFinished);
            CheckPrimeTimeSignal.Dispatch();
            CheckPrimeDaysSignal.Dispatch();
            CheckPrivateOfferChestSignal.Dispatch();
        }
    }
}
