/*
 * Opens the unit XP reward dialog for the first unseen unit XP item the inventory reports; a null
 * or empty list opens nothing.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    using com.elroria.actionRTS.commons.ui.signals;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using strange.extensions.command.impl;

    public class CheckUnitXpItemAvailableCommand : Command
    {
        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public OpenUnitXPRewardDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public IPlayerInventoryService PlayerInventoryService { get; set; }

        public override void Execute()
        {
            var newItemIds = this.PlayerInventoryService.GetUnseenUnitXpItemIds();

            if (newItemIds != null && newItemIds.Count > 0)
            {
                // Only the first id is passed; the remaining ids are not handled here.
                this.OpenDialogSignal.Dispatch(newItemIds[0]);
            }
        }
    }
}
