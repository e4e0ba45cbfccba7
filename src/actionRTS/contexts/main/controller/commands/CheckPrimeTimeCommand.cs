/*
 * Raises PrimeTimeEventSignal while prime time has time left and its dialog has not been shown. It
 * is gated like the prime days check by a finished tutorial and no active blocker teaching, but
 * has no buy-limit condition.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.tutorial.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    /// <summary>
    /// Checks for new PrimeTime uses (after combat) and opens the dialog in prime time
    /// </summary>
    public class CheckPrimeTimeCommand : Command
    {
        [Inject]
        public IPrimeTimeService PrimeTimeService { get; set; }

        [Inject]
        public PrimeTimeEventSignal PrimeTimeEventSignal { get; set; }

        [Inject]
        public ITeachingsService TeachingsService { get; set; }

        [Inject]
        public ITutorialService TutorialService { get; set; }

        public override void Execute()
        {
            if (this.PrimeTimeService.GetTimeRemaining() > 0 && !this.PrimeTimeService.AlreadyDisplayedDialog)
            {
                // When blocked nothing is dispatched or recorded, so the next run of this command
                // checks again.
                if (!this.TutorialService.TutorialFinished() || this.TeachingsService.HasActiveBlockerTeaching()) return;

                this.PrimeTimeEventSignal.Dispatch();
            }
        }
    }
}
