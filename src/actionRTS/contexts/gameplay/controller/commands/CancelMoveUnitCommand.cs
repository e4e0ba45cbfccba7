/*
 * Cuts the unit's last move short. The last recorded move action is checked against the injected
 * unit key and trimmed at the injected tile, and the unit is then moved again along the shorter
 * path. ValidateAction fills the unit and path fields that PerformLogic reads. PerformLogic fills
 * the move result and actions that the entity list, action list, log and confirmation read.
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
    using com.elroria.actionRTS.contexts.gameplay.model.actions;
    using com.elroria.actionRTS.contexts.main.model;
    using System.Collections.Generic;
    using strange.extensions.signal.impl;

    public class CancelMoveUnitCommand : BattleActionCommand
    {
        [Inject]
        public GridIndex UnitPositionAfterCancel { get; set; }

        [Inject]
        public ServerEntityKey UnitBattleObjectKey { get; set; }

        [Inject]
        public CancelMoveUnitConfirmSignal CancelMoveUnitConfirmSignal { get; set; }

        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public IPathFindingService PathFindingService { get; set; }

        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        /// <summary>
        /// These fields are shared between the overrides below. They stay null when validation
        /// fails or PerformLogic returns early.
        /// </summary>
        private UnitModel unit;
        private List<GridIndex> path;
        private MoveUnitVO moveUnitVo;
        private List<LogicActionModel> actions;

        protected override bool ValidateAction()
        {
            List<LogicActionModel> lastPlayerActions = BattleService.GetLastBattleActions();
            if (lastPlayerActions == null)
            {
                return false;
            }

            // Only the first entry of the last actions is checked. It must be a move of this same
            // unit, and it must carry a path.
            if (lastPlayerActions[0].Type != ActionOpCodeEnum.MoveUnit) return false;
            if (!lastPlayerActions[0].Params.ContainsKey("UnitId")) return false;
            if (UnitBattleObjectKey != (ServerEntityKey)lastPlayerActions[0].Params["UnitId"]) return false;
            if (!lastPlayerActions[0].Params.ContainsKey("Path")) return false;
            path = lastPlayerActions[0].Params["Path"] as List<GridIndex>;
            // The cancel tile must lie on the recorded path, or the cancel is rejected.
            int index = path.IndexOf(UnitPositionAfterCancel);
            if (index < 0) return false;

            // Keeps the path up to and including the cancel tile. For a recorded path A, B, C, D
            // and a cancel at B, index is 1, and GetRange(0, 2) gives A, B.
            path = path.GetRange(0, index + 1);
            unit = MapService.GetUnitById(UnitBattleObjectKey);

            return true;
        }

        protected override void PerformLogic()
        {
            // The cached action is cleared before the guard below, so it is gone even when no new
            // move is made.
            BattleService.ClearLastCachedBattleAction();

            if (unit == null || path == null || path.Count <= 0)
            {
                return;
            }

            // The unit is moved again along the shortened path, and the result becomes the actions
            // that GetComputedActions returns.
            moveUnitVo = BattleService.MoveUnit(unit, path);
            actions = LogicActionUtil.CreateMoveUnitActions(unit, moveUnitVo);

            MapService.SelectUnit(unit.ModelUniqueId);
        }

        protected override List<IBattleEntity> GetAllInvolvedBattleEntities()
        {
            // Every enemy weapon in the move result is listed here, not only the stealth and
            // hidden ones as in MoveUnitCommand.
            List<IBattleEntity> entities = new List<IBattleEntity> { unit };
            if (moveUnitVo != null)
            {
                for (int i = 0; i < moveUnitVo.Collectibles.Count; i++)
                {
                    entities.Add(moveUnitVo.Collectibles[i]);
                }

                for (int i = 0; i < moveUnitVo.EnemyWeapons.Count; i++)
                {
                    entities.Add(moveUnitVo.EnemyWeapons[i]);
                }
            }

            return entities;
        }

        protected override List<LogicActionModel> GetComputedActions()
        {
            return actions;
        }

        protected override void LogAction()
        {
            // The previous movement log is always removed. A new one is written only when the
            // actual path has at least two entries, so a shorter path leaves no move log in its
            // place.
            BattleLogService.RemoveLastMovementLog();
            if (moveUnitVo != null && moveUnitVo.ActualPath.Count >= 2)
            {
                BattleLogService.LogMoveAction(UnitBattleObjectKey.ElementId, moveUnitVo.ActualPath, GetComputedActions());
            }
        }

        protected override void DispatchConfirmation()
        {
            CancelMoveUnitConfirmSignal.Dispatch();
        }


    }
}
