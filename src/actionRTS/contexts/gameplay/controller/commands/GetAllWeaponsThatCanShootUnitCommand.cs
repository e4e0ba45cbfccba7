/*
 * Looks up a unit by key and dispatches the enemy weapons that the map service reports can shoot
 * it.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using com.elroria.actionRTS.contexts.gameplay.model.map;
    using com.elroria.actionRTS.contexts.main.model;
    using com.elroria.actionRTS.contexts.gameplay.controller.services;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals;
    using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
    using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
    using strange.extensions.command.impl;

    public class GetAllWeaponsThatCanShootUnitCommand : Command
    {
        [Inject]
        public GetAllWeaponsThatCanShootUnitConfirmSignal ConfirmSignal { get; set; }

        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public IBattleService BattleService { get; set; }

        [Inject]
        public ServerEntityKey UnitUniqueId { get; set; }

        public override void Execute()
        {
            // The unit is resolved through the battle service, not the map service. When the unit
            // is not found, no confirmation is dispatched at all.
            IUnitModel unit = BattleService.GetUnitById(UnitUniqueId);
            if (unit != null)
            {
                ConfirmSignal.Dispatch(MapService.GetWeaponsThatCanShootUnit(unit));
            }
        }
    }
}
