/*
 * Decides whether to announce a private offer chest event. The command dispatches
 * PrivateOfferChestEventSignal only when all of these hold: the service reports time left, the
 * dialog has not yet been shown for the current event, the tutorial is finished, and no blocker
 * teaching is active.
 */
using com.elroria.actionRTS.privateoffers.controller.commands.services;
using com.elroria.actionRTS.privateoffers.signals;
using com.elroria.actionRTS.teachings.controller.services;
using com.elroria.actionRTS.tutorial.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.privateoffers.controller.commands
{
    public class CheckPrivateOfferChestCommand : Command
    {
        #region Inject

        [Inject]
        public PrivateOfferChestEventSignal PrivateOfferChestEventSignal { get; set; }

        [Inject]
        public IPrivateOfferChestsService PrivateOfferChestsService { get; set; }

        [Inject]
        public ITeachingsService TeachingsService { get; set; }

        [Inject]
        public ITutorialService TutorialService { get; set; }

        #endregion

        public override void Execute()
        {
            if (PrivateOfferChestsService.GetTimeRemaining() > 0 && !PrivateOfferChestsService.AlreadyDisplayedDialog)
            {
                // This check only postpones the announcement, because AlreadyDisplayedDialog is
                // left unchanged. A later run can still dispatch once the tutorial ends or the
                // blocker teaching clears.
                if (!TutorialService.TutorialFinished() || TeachingsService.HasActiveBlockerTeaching())
                {
                    return;
                }
                PrivateOfferChestEventSignal.Dispatch();
            }
        }
    }
}
