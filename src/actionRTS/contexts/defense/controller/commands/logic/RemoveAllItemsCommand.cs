/*
 * Clears every placed item from the current layout in one service call and reports the outcome. A
 * null result from the service is read as failure. The current requirements and layout are sent
 * back in both cases, so listeners can refresh their view either way.
 */
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.logic {

    public class RemoveAllItemsCommand : Command {

        [Inject]
        public RemoveAllItemsConfirmSignal ConfirmSignal { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        public override void Execute()
        {
            var storageChanges = DefenseService.RemoveAllItemsFromCurrentLayout();
            ConfirmSignal.Dispatch(
                new RemoveAllItemsConfirmVO
                {
                    Status = (storageChanges != null) ? CommandStatusEnum.Success : CommandStatusEnum.Failed,
                    StorageChanges = storageChanges,
                    RequirementChanges = DefenseService.GetDefenseRequirements(),
                    MapModel = DefenseService.GetCurrentLayout()
                }
            );
        }
    }
}
