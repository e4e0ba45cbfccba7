/*
 * Handles a unit attacking a destructible. It plugs into BattleActionCommand's fixed sequence:
 * validate, compute, record, log, confirm. ValidateAction looks up the unit and target by id and
 * checks that the unit has shots left, that the target is not a hidden enemy weapon, and that it
 * is in range and shootable. PerformLogic collects the enemy weapons returned for the unit's own
 * tile, builds the resulting actions through LogicActionUtil, and totals the support tool points
 * from destroyed enemies. The same action list is then recorded by the base class, logged to the
 * battle log with the target tile nearest the unit, and dispatched in the confirm signal.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.utils;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.actions.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.utils.helpers;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    public class AttackEnemyTargetCommand : BattleActionCommand
    {
        //with is approach we are first calculating what should be executed and then we execute

        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        [Inject]
        public IPathFindingService PathFindingService { get; set; }

        [Inject]
        public AttackEnemyTargetConfirmSignal AttackEnemyTargetConfirmSignal { get; set; }

        [Inject]
        public IRewardService RewardService { get; set; }


        [Inject]
        public AttackEnemyTargetVO SignalParams { get; set; }

        /// <summary>
        /// Becomes true only once PerformLogic runs. LogAction and DispatchConfirmation check it
        /// before using the computed actions.
        /// </summary>
        private bool willShoot = false;
        private long supportToolPointsEarned = 0;
        private UnitModel unit;
        private IDestructible destructible;
        /// <summary>
        /// Holds the attacking unit, the target, and each distinct enemy weapon found in
        /// PerformLogic. The base class records them together with the actions.
        /// </summary>
        private List<IBattleEntity> involvedEntities = new List<IBattleEntity>();
        private List<LogicActionModel> actions;

        protected override bool ValidateAction()
        {
            unit = MapService.GetUnitById(SignalParams.UnitUniqueId);
            if (unit == null) return false;

            destructible = MapService.GetDestructibleById(SignalParams.EnemyUniqueId);
            if (destructible == null) return false;

            if (!unit.HasShotsLeft) return false;

            // Only enemy weapons can be hidden; other destructibles skip this check.
            var enemyWeapon = destructible as IEnemyWeapon;
            if (enemyWeapon != null && enemyWeapon.IsHidden) return false;

            // These are reset only after the early lookups and checks succeed, before the final
            // range test.
            willShoot = false;
            involvedEntities.Clear();

            if (!MapService.IsDestructibleOnRange(destructible, unit) ||
                !MapService.CanUnitShootDestructible(unit, destructible))
                return false;

            return true;
        }

        protected override void PerformLogic()
        {
            willShoot = true;
            // Queries with a one-tile path made of the unit's current position, so the results
            // relate to where the unit stands when it attacks.
            var shootsPathToDestructible = MapService.GetEnemiesOnPathWithRangeShadowing(unit, new List<GridIndex> { unit.Position });

            involvedEntities.Add(unit);
            involvedEntities.Add(destructible);

            //Adding enemy weapons that are involved
            for (int i = 0; i < shootsPathToDestructible.Count; i++)
            {
                // The Contains check keeps the list free of duplicates. This matters when a weapon
                // shows up in several entries, or when the target is itself one of the returned
                // weapons.
                if (!involvedEntities.Contains(shootsPathToDestructible[i].Weapon))
                {
                    involvedEntities.Add(shootsPathToDestructible[i].Weapon);
                }
            }

            actions = LogicActionUtil.CreateAttackEnemyActions(unit, destructible, shootsPathToDestructible,
                                                               RewardService);

            for (int i = 0; i < actions.Count; i++)
            {
                var action = actions[i];
                if (action.Type == ActionType.EnemyDestroyed)
                {
                    // The parameter must be stored as a boxed long, because an unboxing cast to
                    // long fails for any other boxed type, such as int.
                    supportToolPointsEarned += (long)action.Params["SupportToolPointsEarned"];
                }
            }
        }

        protected override List<IBattleEntity> GetAllInvolvedBattleEntities()
        {
            return involvedEntities;
        }

        protected override List<LogicActionModel> GetComputedActions()
        {
            return actions;
        }

        protected override void LogAction()
        {
            if (willShoot)
            {
                // The attack is logged by element ids with the target tile nearest the attacker,
                // the points earned, and the full action list.
                BattleLogService.LogAttackAction(unit.ModelUniqueId.ElementId, destructible.ModelUniqueId.ElementId, CalculateTargetPosition(unit,destructible),supportToolPointsEarned, GetComputedActions());
            }
        }

        /// <summary>
        /// Picks the destructible's tile closest to the unit by GridIndex.Distance. The comparison
        /// is strict, so on a tie the earlier tile in the list is kept.
        /// </summary>
        private GridIndex CalculateTargetPosition(UnitModel unitModel, IDestructible destructible)
        {
            var tiles = ArrayHelper.ConvertToArray(destructible.GetUsedTileIndexes());
            // A single-tile destructible returns its only tile without measuring distances.
            if (tiles == null || tiles.Length == 1) return tiles[0];

            int index = 0;
            var distance = GridIndex.Distance(tiles[0], unitModel.Position);
            for (int i = 1; i < tiles.Length; i++)
            {
                var m = GridIndex.Distance(tiles[i], unitModel.Position);
                if (m < distance)
                {
                    distance = m;
                    index = i;
                }
            }
            return tiles[index];
        }

        protected override void DispatchConfirmation()
        {
            if (willShoot)
            {
                AttackEnemyTargetConfirmSignal.Dispatch(actions);
            }
        }
    }
}
