/*
 * Checks a request for a unit to attack an enemy, works out the route the unit would take, and
 * dispatches the outcome through SelectEnemyTargetConfirmSignal. ExecuteCommand checks the unit,
 * the target, the remaining shots and the path, in that order. At the first check that fails, it
 * returns a failed VO with the matching error. On success the VO holds the target, the chosen
 * path, the enemies with range shadowing, whether the unit would be shot along the way, and the
 * reactions of each enemy keyed by ServerEntityKey.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;

using strange.extensions.command.impl;

using System.Collections.Generic;
using System.Linq;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    public class SelectEnemyTargetCommand : Command
    {
        [Inject]
        public SelectEnemyTargetConfirmSignal SelectEnemyTargetConfirmSignal { get; set; }

        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public IPathFindingService PathFindingService { get; set; }

        [Inject]
        public IBattleService BattleService { get; set; }

        [Inject]
        public SelectEnemyTargetVO SignalParams { get; set; }

        public override void Execute()
        {
            SelectEnemyTargetConfirmVO confirmVO = ExecuteCommand();

            SelectEnemyTargetConfirmSignal.Dispatch(confirmVO);
        }

        private SelectEnemyTargetConfirmVO ExecuteCommand()
        {
            UnitModel unit = MapService.GetUnitById(SignalParams.UnitUniqueId);
            if (unit == null)
            {
                return new SelectEnemyTargetConfirmVO()
                {
                    Status = CommandStatusEnum.Failed,
                    Error = SelectEnemyTargetConfirmVO.ErrorType.InvalidUnit
                };
            }

            IDestructible enemy = MapService.GetDestructibleById(SignalParams.EnemyUniqueId);
            // Only targets that are enemy weapons can be hidden. A hidden weapon is rejected just
            // like a missing target, and any other destructible only has to exist.
            IEnemyWeapon enemyWeapon = enemy as IEnemyWeapon;
            if (enemy == null || (enemyWeapon != null && enemyWeapon.IsHidden))
            {
                return new SelectEnemyTargetConfirmVO()
                {
                    Status = CommandStatusEnum.Failed,
                    Error = SelectEnemyTargetConfirmVO.ErrorType.InvalidTarget
                };
            }

            if (unit.HasShotsLeft == false)
            {
                return new SelectEnemyTargetConfirmVO()
                {
                    Status = CommandStatusEnum.Failed,
                    Error = SelectEnemyTargetConfirmVO.ErrorType.NoShotsLeft
                };
            }

            // There are three cases. If the unit is already in range, it stays put (a one-cell
            // path holding its position) when it can shoot from there; otherwise it walks to the
            // nearest cell in range. If it is out of range but nearer than MinShootingRange, it
            // walks to the nearest cell at minimum range. In every other case it walks to the
            // nearest cell in range. Because the in-range check comes first, the minimum range
            // branch applies only to units that are not in range.
            List<GridIndex> targetPath;
            if (MapService.IsDestructibleOnRange(enemy, unit))
            {
                if (MapService.CanUnitShootDestructible(unit, enemy))
                    targetPath = new List<GridIndex> { unit.Position };
                else
                    targetPath = PathFindingService.FindPathToNearestPositionInRange(unit, enemy);
            }
            //Select the path to minimum range for Unit that has minimum shooting range and will be too close to the enemy if it stops at the nearest attack position
            else if (GridIndex.Distance(unit.Position, enemy.Position) < unit.MinShootingRange)
            {
                targetPath = PathFindingService.FindPathToNearestPositionInMinimumRange(unit, enemy);
            }
            else
            {
                targetPath = PathFindingService.FindPathToNearestPositionInRange(unit, enemy);
            }

            // Path search returning either null or an empty list counts as no valid path.
            if (targetPath == null || targetPath.Count <= 0)
            {
                return new SelectEnemyTargetConfirmVO()
                {
                    Status = CommandStatusEnum.Failed,
                    Error = SelectEnemyTargetConfirmVO.ErrorType.NoValidPath
                };
            }

            // The first entry is dropped when the path has more than one cell, so a path [A, B, C]
            // gives [B, C]. A one-cell path, the stand-and-shoot case, is checked as it is.
            List<GridIndex> positionsWhereUnitCanBeShot = targetPath.Count == 1 ? targetPath : targetPath.Skip(1).ToList();
            List<WeaponShadowingVO> enemiesAlongPath = MapService.GetAllEnemiesOnMapWithRangeShadowing(unit);

            // One-element array that receives the out parameter of CreateEnemyReactionDictionary.
            GridIndex[] firstEnemyPositions = new GridIndex[1];
            Dictionary<ServerEntityKey, List<LogicActionUtil.EnemyReaction>> enemyReactions =
                BattleService.CreateEnemyReactionDictionary(unit, targetPath,
                    out firstEnemyPositions[0], enemiesAlongPath, true, true);

            return new SelectEnemyTargetConfirmVO()
            {
                Status = CommandStatusEnum.Success,
                Target = enemy,
                Path = targetPath,
                EnemiesAlongPath = enemiesAlongPath,
                WouldBeAttacked = MapService.WillBeShot(unit, positionsWhereUnitCanBeShot),
                EnemyReactions = enemyReactions,
            };
        }
    }
}
