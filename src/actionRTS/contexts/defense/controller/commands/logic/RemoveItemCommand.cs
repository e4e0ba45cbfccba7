/*
 * Removes one placed defense item, given by its key, from the current layout and returns it to
 * storage. Execute checks in order that the item exists, that it is an IDefenseItemModel and that
 * it is not upgrading. Each failed check dispatches a failed confirm with its own error and stops.
 * On success, the confirm carries the removed item, the storage change, the matching requirement,
 * the layout and the full storage list.
 */
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.defense;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.logic {

    public class RemoveItemCommand : Command {

        [Inject]
        public ServerEntityKey ItemId { get; set; }

        [Inject]
        public RemoveItemConfirmSignal ConfirmSignal { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        public override void Execute()
        {
            var defenseItem = DefenseService.GetItemFromCurrentLayout(ItemId);
            if (defenseItem == null)
            {
                ConfirmSignal.Dispatch(new RemoveItemConfirmVO
                {
                    Status = CommandStatusEnum.Failed,
                    Error = RemoveItemConfirmVO.ErrorType.InvalidItem
                });
                return;
            }
            // The layout lookup may return an item that is not an IDefenseItemModel; that case is
            // reported as InternalError rather than InvalidItem.
            var model = defenseItem as IDefenseItemModel;
            if (model == null)
            {
                ConfirmSignal.Dispatch(new RemoveItemConfirmVO
                {
                    Status = CommandStatusEnum.Failed,
                    Error = RemoveItemConfirmVO.ErrorType.InternalError
                });
                return;
            }

            // An item in the Upgrading construction state cannot be removed.
            if (model.ConstructionState == PlayerBaseConstructionState.Upgrading)
            {
                ConfirmSignal.Dispatch(new RemoveItemConfirmVO
                {
                    Status = CommandStatusEnum.Failed,
                    Error = RemoveItemConfirmVO.ErrorType.CannotRemoveUpgradingItem
                });
                return;
            }
            var storageChange = DefenseService.RemoveItemFromCurrentLayout(defenseItem as IDefenseItemModel);
            // A null storage change from the service means the removal did not produce a storage
            // entry, and it is reported as InternalError.
            if (storageChange == null)
            {
                ConfirmSignal.Dispatch(new RemoveItemConfirmVO
                {
                    Status = CommandStatusEnum.Failed,
                    Error = RemoveItemConfirmVO.ErrorType.InternalError
                });
                return;
            }
            ConfirmSignal.Dispatch(new RemoveItemConfirmVO
            {
                Status = CommandStatusEnum.Success,
                RemovedItem = defenseItem,
                StorageChange = storageChange,
                RequirementChange = DefenseService.GetDefenseRequirementFor(storageChange.Type),
                MapModel = DefenseService.GetCurrentLayout(),
                StorageItems = DefenseService.GetDefenseStorageItems()
            });
        }
    }
}
