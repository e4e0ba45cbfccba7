/*
 * Dispatches PrimeDayRewardsEventSignal, without a payload, only when the prime days service
 * counts at least one earned reward. With zero it does nothing, and the count itself is not passed
 * on.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.controller.signals;
    using strange.extensions.command.impl;

    /// <summary>
    /// Checks for new PrimeDayRewards and opens the dialog to claim them
    /// </summary>
    public class CheckPrimeDayRewardsCommand : Command
    {
        [Inject]
        public PrimeDayRewardsEventSignal PrimeDayRewardsEventSignal { get; set; }

        [Inject]
        public IPrimeDaysService PrimeDaysService { get; set; }

        public override void Execute()
        {
            if (this.PrimeDaysService.GetRewardsEarnedCount() > 0)
            {
                this.PrimeDayRewardsEventSignal.Dispatch();
            }
        }
    }
}
