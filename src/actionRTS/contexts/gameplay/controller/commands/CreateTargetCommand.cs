/*
 * Previews a move of the selected unit to a target tile. A confirmation is always dispatched,
 * either failed with a reason or successful with the path, the enemies with range shadowing,
 * whether the unit would be shot, and the enemy reactions.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using com.elroria.actionRTS.contexts.gameplay.controller.services;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
    using com.elroria.actionRTS.contexts.gameplay.controller.utils;
    using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
    using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
    using com.elroria.actionRTS.contexts.main.model;
    using strange.extensions.command.impl;
    using System.Linq;

    public class CreateTargetCommand : Command
    {
        [Inject]
        public CreateTargetConfirmSignal CreateTargetConfirmSignal { get; set; }

        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public IPathFindingService PathFindingService { get; set; }

        [Inject]
        public IBattleService BattleService { get; set; }

        [Inject]
        public ServerEntityKey SelectedUnitUniqueId { get; set; }

        [Inject]
        public GridIndex TargetPositionInGrid { get; set; }

        public override void Execute()
        {
            CreateTargetConfirmVO confirmVo = ExecuteCommand();
            CreateTargetConfirmSignal.Dispatch(confirmVo);
        }

        /// <summary>
        /// Returns a failed result with InvalidUnit when the unit is missing, and with NoValidPath
        /// when the path finder returns no tiles.
        /// </summary>
        private CreateTargetConfirmVO ExecuteCommand()
        {
            UnitModel selectedUnit = MapService.GetUnitById(SelectedUnitUniqueId);

            if (selectedUnit == null)
            {
                return new CreateTargetConfirmVO()
                {
                    Status = contexts.main.controller.utils.CommandStatusEnum.Failed,
                    Error = CreateTargetConfirmVO.ErrorType.InvalidUnit
                };
            }

            var fullPath = PathFindingService.FindPath(selectedUnit, TargetPositionInGrid);

            if (fullPath.Count <= 0)
            {
                return new CreateTargetConfirmVO()
                {
                    Status = contexts.main.controller.utils.CommandStatusEnum.Failed,
                    Error = CreateTargetConfirmVO.ErrorType.NoValidPath
                };
            }

            // A path with only one entry, is containing the unit position, and is used for reloading
            // Any other path needs to start from it's first position
            var path = fullPath.Count == 1 ? fullPath : fullPath.Skip(1).ToList();
            var enemiesAlongPath = MapService.GetAllEnemiesOnMapWithRangeShadowing(selectedUnit);
            // Only the shortened path is checked for being shot. For a found path S, A, B, the
            // check gets A, B, while the enemy reactions and the result still use S, A, B.
            var willUnitBeAttacked = MapService.WillBeShot(selectedUnit, path);
            GridIndex dummy;
            // The tile written to the out parameter is not used here.
            var enemyReactions = BattleService.CreateEnemyReactionDictionary(selectedUnit, fullPath, out dummy, enemiesAlongPath);

            return new CreateTargetConfirmVO()
            {
                Status = contexts.main.controller.utils.CommandStatusEnum.Success,
                Path = fullPath,
                EnemiesAlongPath = enemiesAlongPath,
                WouldBeAttacked = willUnitBeAttacked,
                EnemyReactions = enemyReactions
            };
        }
    }
}
