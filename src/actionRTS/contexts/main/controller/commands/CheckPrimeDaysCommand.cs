/*
 * Raises PrimeDaysEventSignal when a prime-days offer is running, its buy limit is still valid and
 * its dialog has not been shown, but only after the tutorial is finished and no blocker teaching
 * is active.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.tutorial.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class CheckPrimeDaysCommand : Command
    {
        [Inject]
        public IPrimeDaysService PrimeDaysService { get; set; }

        [Inject]
        public PrimeDaysEventSignal PrimeDaysEventSignal { get; set; }

        [Inject]
        public ITeachingsService TeachingsService { get; set; }

        [Inject]
        public ITutorialService TutorialService { get; set; }

        public override void Execute()
        {
            if (this.PrimeDaysService.GetTimeRemaining() > 0 && this.PrimeDaysService.TimesCanBuyValid() && !this.PrimeDaysService.AlreadyDisplayedDialog)
            {
                // A blocked run dispatches nothing; AlreadyDisplayedDialog is only read here, so a
                // later run can still show the dialog.
                if (!this.TutorialService.TutorialFinished() || this.TeachingsService.HasActiveBlockerTeaching()) return;

                this.PrimeDaysEventSignal.Dispatch();
            }
        }
    }
}
