/*
 * Restores the saved defense layout through DefenseService and then sends the resulting layout,
 * requirements and storage on the confirm signal. The status is always Success, because no result
 * from the restore is checked.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using strange.extensions.command.impl;
using com.elroria.actionRTS.contexts.main.model.defense;
using log4net;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.defense.vos;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.logic {
    public class RestoreSavedLayoutCommand : Command {

        [Inject]
        public RestoreSavedLayoutConfirmSignal ConfirmSignal { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        public override void Execute()
        {
            // The restore must happen before the VO is built so that the three getters below read
            // the restored state.
            DefenseService.RestoreSavedLayout();
            ConfirmSignal.Dispatch(
                new RestoreSavedLayoutConfirmVO
                {
                    Status = CommandStatusEnum.Success,
                    Layout = DefenseService.GetCurrentLayout(),
                    Requirements = DefenseService.GetDefenseRequirements(),
                    Storage = DefenseService.GetDefenseStorageItems()
                });
        }
    }
}
