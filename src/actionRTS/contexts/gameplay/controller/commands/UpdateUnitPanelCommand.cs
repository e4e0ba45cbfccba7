/*
 * Gathers the player's units and the spawn-limit flag into one value object and dispatches it, so
 * the unit panel can refresh from a single signal.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using controller.services;
    using controller.signals;
    using controller.signals.vo;
    using main.controller.services;
    using model.map;
    using strange.extensions.command.impl;

    internal class UpdateUnitPanelCommand : Command
    {
        [Inject]
        public IBattleService BattleService { get; set; }

        [Inject]
        public IResourcesService ResourcesService { get; set; }

        [Inject]
        public UpdateUnitPanelConfirmSignal UpdateUnitPanelConfirmSignal { get; set; }

        public override void Execute()
        {
            var myUnits = BattleService.GetPlayerUnits();
            // The limit flag is evaluated once here, so the panel reflects the spawn state at the
            // moment the command ran.
            var vo = new UpdateUnitPanelConfirmVO
                     {
                         Units = myUnits,
                         SpawnLimitReached = BattleService.IsSpawnLimitReached()
                     };
            UpdateUnitPanelConfirmSignal.Dispatch(vo);
        }
    }
}
