/*
 * Gathers the map and battle details a listener needs to show the map. The battle type, difficulty
 * and star count come from the current battle model when there is one. Everything is sent in a
 * single confirmation.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using com.elroria.actionRTS.contexts.gameplay.enums;
    using com.elroria.actionRTS.contexts.gameplay.controller.services;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
    using com.elroria.actionRTS.contexts.gameplay.model.battle.impl;
    using strange.extensions.command.impl;

    public class GetMapModelCommand : Command
    {
        [Inject]
        public IBattleService BattleService { get; set; }

        [Inject]
        public GetMapModelConfirmSignal GetMapModelConfirmSignal { get; set; }

        [Inject]
        public IMapService MapService { get; set; }

        public override void Execute()
        {
            // The battle model is read once and reused, so the type and the difficulty come from
            // the same instance.
            BattleModel battleModel = BattleService.BattleModel;
            // The type falls back to Pve when there is no battle model, and the difficulty and
            // the stars collected are left at their defaults.
            BattleType battleType = battleModel != null ? battleModel.Type : BattleType.Pve;
            GetMapModelConfirmVO confirmVO = new GetMapModelConfirmVO()
            {
                Map = MapService.GetMap(),
                BattleType = battleType
            };
            if (battleModel != null)
            {
                confirmVO.BattleDifficulty = battleModel.Difficulty;
                // The star count is asked of the battle service, not read from the model.
                confirmVO.NumberOfStarsCollected = BattleService.GetNumberOfStarsCollected();
            }
            GetMapModelConfirmSignal.Dispatch(confirmVO);
        }
    }
}
