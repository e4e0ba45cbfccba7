/*
 * Moves a unit to a destination tile as a battle action. ValidateAction finds the path and
 * computes the move result, and it may stop the move to show a damage prediction teaching. The
 * later overrides turn that result into actions, list the entities involved, log the move, and
 * dispatch the actions.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using com.elroria.actionRTS.contexts.gameplay.controller.services;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals;
    using com.elroria.actionRTS.contexts.gameplay.controller.utils;
    using com.elroria.actionRTS.contexts.gameplay.model.map;
    using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
    using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
    using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
    using com.elroria.actionRTS.teachings.enums;
    using com.elroria.actionRTS.teachings.signals;
    using com.elroria.actionRTS.contexts.gameplay.model.actions;
    using gameEntity.model;
    using com.elroria.actionRTS.contexts.main.model;
    using System.Collections.Generic;
    using com.elroria.actionRTS.balancing.gen.enums;
    using com.elroria.actionRTS.teachings.controller.services;

    public class MoveUnitCommand : BattleActionCommand
    {
        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        [Inject]
        public IPathFindingService PathFindingService { get; set; }

        [Inject]
        public MoveUnitConfirmSignal MoveUnitConfirmSignal { get; set; }

        [Inject]
        public ServerEntityKey UnitUniqueId { get; set; }

        [Inject]
        public GridIndex Destination { get; set; }

        [Inject]
        public ITeachingsService TeachingsService { get; set; }

        [Inject]
        public TeachingGameEventSignal TeachingGameEventSignal { get; set; }

        /// <summary>
        /// ValidateAction fills these fields, and the other overrides read them.
        /// </summary>
        private UnitModel unit;
        private List<GridIndex> path;
        private MoveUnitVO moveUnitVo;
        private List<LogicActionModel> actions;

        protected override bool ValidateAction()
        {
            unit = MapService.GetUnitById(UnitUniqueId);

            if (unit == null)
            {
                return false;
            }

            path = PathFindingService.FindPath(unit, Destination);

            // A null or empty path rejects the move.
            if (path == null || path.Count == 0)
            {
                return false;
            }

            // The move result is computed during validation, so PerformLogic only converts it into
            // actions.
            moveUnitVo = BattleService.MoveUnit(unit, path);
            // A teaching may interrupt the move only when it would take damage and no enemy weapon
            // in the result targets both unit types.
            if (moveUnitVo != null && moveUnitVo.TotalDamageByWeapons > 0)
            {
                bool hasBothWeapons = moveUnitVo.EnemyWeapons.Exists((IEnemyWeapon weapon) => weapon.TargetType == UnitType.Both);
                if (!hasBothWeapons)
                {
                    // Air units check the air damage teaching and all other types check the ground
                    // one. A non-null trigger result dispatches that teaching event and rejects
                    // the move.
                    if (unit.Type == UnitType.Air)
                    {
                        if (TeachingsService.GameEventTriggered(TeachingGameEvent.AirDamagePrediction) != null)
                        {
                            TeachingGameEventSignal.Dispatch(TeachingGameEvent.AirDamagePrediction);
                            return false;
                        }
                    }
                    else
                    {
                        if (TeachingsService.GameEventTriggered(TeachingGameEvent.GroundDamagePrediction) != null)
                        {
                            TeachingGameEventSignal.Dispatch(TeachingGameEvent.GroundDamagePrediction);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        protected override void PerformLogic()
        {
            actions = LogicActionUtil.CreateMoveUnitActions(unit, moveUnitVo);
        }

        protected override List<LogicActionModel> GetComputedActions()
        {
            return actions;
        }

        /// <summary>
        /// Only the unit, the collectibles, and enemy weapons that are both stealth and hidden are
        /// listed.
        /// </summary>
        protected override List<IBattleEntity> GetAllInvolvedBattleEntities()
        {
            List<IBattleEntity> entities = new List<IBattleEntity> { unit };
            if (moveUnitVo != null)
            {
                for (int i = 0; i < moveUnitVo.Collectibles.Count; i++)
                {
                    entities.Add(moveUnitVo.Collectibles[i]);
                }

                for (int i = 0; i < moveUnitVo.EnemyWeapons.Count; i++)
                {
                    if (moveUnitVo.EnemyWeapons[i].IsStealth && moveUnitVo.EnemyWeapons[i].IsHidden)
                        entities.Add(moveUnitVo.EnemyWeapons[i]);
                }
            }

            return entities;
        }

        protected override void LogAction()
        {
            // The log uses the path actually travelled from the move result, not the requested
            // path.
            BattleLogService.LogMoveAction(unit.ModelUniqueId.ElementId, moveUnitVo.ActualPath, GetComputedActions());
        }

        protected override void DispatchConfirmation()
        {
            // The confirmation carries the computed actions themselves.
            MoveUnitConfirmSignal.Dispatch(actions);
        }
    }
}
