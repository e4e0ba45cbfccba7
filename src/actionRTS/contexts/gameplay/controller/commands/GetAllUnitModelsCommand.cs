/*
 * Answers a request for the player's units by dispatching the battle service's list unchanged.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using com.elroria.actionRTS.contexts.gameplay.controller.services;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals;
    using strange.extensions.command.impl;

    public class GetAllUnitModelsCommand : Command
    {
        [Inject]
        public GetAllUnitModelsConfirmSignal GetAllUnitModelsConfirmSignal { get; set; }

        [Inject]
        public IBattleService BattleService { get; set; }

        public override void Execute()
        {
            GetAllUnitModelsConfirmSignal.Dispatch(BattleService.GetPlayerUnits());
        }
    }
}
