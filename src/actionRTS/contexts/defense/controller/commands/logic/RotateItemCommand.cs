/*
 * Rotates one placed defense item, given by its key, on the current layout. An unknown key fails
 * at once, with only a status. Otherwise the service's boolean result sets the status, and the
 * item and current layout are sent back whether or not the rotation succeeded.
 */
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.logic {

    public class RotateItemCommand : Command {

        [Inject]
        public ServerEntityKey DefenseItem { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public RotateItemConfirmSignal ConfirmSignal { get; set; }

        public override void Execute()
        {
            var item = DefenseService.GetItemFromCurrentLayout(DefenseItem);
            if (item == null)
            {
                // No item or map is sent in this case, because nothing was found to update.
                ConfirmSignal.Dispatch(new RotateItemConfirmVO { Status = CommandStatusEnum.Failed });
                return;
            }

            // The rotation result becomes the status, while UpdatedItem and MapModel are filled on
            // both outcomes.
            var success = DefenseService.RotateItemOnCurrentLayout(item);
            ConfirmSignal.Dispatch(new RotateItemConfirmVO
            {
                Status = success ? CommandStatusEnum.Success : CommandStatusEnum.Failed,
                UpdatedItem = item,
                MapModel = DefenseService.GetCurrentLayout()
            });
        }
    }
}
