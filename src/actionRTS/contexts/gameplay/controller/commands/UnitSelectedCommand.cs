/*
 * Selects a unit on the map and tells listeners which weapons can shoot it. When the key matches
 * no unit, nothing is selected and no signal is sent.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using controller.services;
    using controller.signals;
    using main.model;
    using model.map.impl;
    using strange.extensions.command.impl;

    public class UnitSelectedCommand : Command
    {
        [Inject]
        public UnitSelectedConfirmSignal UnitSelectedConfirmSignal { get; set; }

        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public ServerEntityKey UnitUniqueId { get; set; }

        public override void Execute()
        {
            UnitModel unitModel = MapService.GetUnitById(UnitUniqueId);

            if (unitModel != null)
            {
                // Selection happens before the dispatch, so receivers already see this unit as the
                // map's selected one.
                MapService.SelectUnit(UnitUniqueId);
                UnitSelectedConfirmSignal.Dispatch(unitModel, MapService.GetWeaponsThatCanShootUnit(unitModel));
            }
        }
    }
}
