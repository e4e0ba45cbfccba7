/*
 * Plays back one recorded battle action per execution: it takes the next action from the replay
 * service, waits a fixed delay on a coroutine, then turns the action into confirm signals and
 * camera moves, with costs and rewards set to zero. Retain keeps the command alive across the
 * delay, and each action branch ends with Release; the support tool branch releases only after a
 * second delay that keeps its target on screen. When the service has no action left, the command
 * waits a longer delay and dispatches the battle result as a sync confirmation. The waitingRoutine
 * field is the shared guard that lets only one delay run at a time.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.commons.map.utils.helpers;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.network;
using com.elroria.actionRTS.utils.services;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    /// <summary>
    /// Replay never has client predictions send to the server
    /// </summary>
    public class ReplayCommitBattleActionCommand : Command
    {
        /// <summary>
        /// Delays in seconds, timed by WaitForSeconds, so they scale with Unity's time scale: a
        /// pause before each replayed action, a longer pause before the final result, and how long
        /// a support tool target stays visible before the tool fires.
        /// </summary>
        public const float WaitBeforeActionTime = 0.7f;
        public const float WaitBeforeVictoryTime = 1.4f;
        public const float SupportToolTargetShownTime = 0.7f;

        [Inject]
        public IReplayService ReplayService { get; set; }

        [Inject]
        public IBattleService BattleService { get; set; }

        [Inject]
        public BattleSyncConfirmSignal BattleSyncConfirmSignal { get; set; }

        [Inject]
        public SpawnUnitConfirmSignal SpawnUnitConfirmSignal { get; set; }

        [Inject]
        public MoveUnitConfirmSignal MoveUnitConfirmSignal { get; set; }

        [Inject]
        public AttackEnemyTargetConfirmSignal AttackEnemyTargetConfirmSignal { get; set; }

        [Inject]
        public UseSupportToolConfirmSignal UseSupportToolConfirmSignal { get; set; }

        [Inject]
        public SupportToolSelectedConfirmSignal SupportToolSelectedConfirmSignal { get; set; }

        [Inject]
        public CreateSupportToolTargetSignal CreateSupportToolTargetSignal { get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { get; set; }

        /// <summary>
        /// Holds the pending delay coroutine, or null when none is running; WaitDelay ignores new
        /// requests while it is set.
        /// </summary>
        private Coroutine waitingRoutine;

        public override void Execute()
        {
            //get next replay action
            //animate action
            //check if there is any more actions
            //if not, replay is done

            ReplayBattleActionData replayAction = GetNextAction();
            // With no action for the current index, the command only reports the battle result,
            // and it does so after WaitBeforeVictoryTime.
            if (replayAction == null)
            {
                WaitDelay(HandleReplayFinishedAction, WaitBeforeVictoryTime);
                return;
            }

            // Keeps the command alive past Execute until a handler calls Release. Every switch
            // branch below ends in Release, either directly or, for support tools, after the
            // target delay.
            Retain();
            // Any ActionType value that matches none of the cases below falls to default, which
            // ends the replay.
            BattleActionType type = (BattleActionType)replayAction.ActionType;

            WaitDelay(() =>
            {
                switch (type)
                {
                    case BattleActionType.Spawn:
                        HandleUnitSpawnAction(replayAction);
                        break;
                    case BattleActionType.Move:
                        HandleUnitMoveAction(replayAction);
                        break;
                    case BattleActionType.Attack:
                        HandleUnitAttackAction(replayAction);
                        break;
                    case BattleActionType.SupportTool:
                        HandleSupportToolAction(replayAction);
                        break;
                    default:
                        HandleReplayFinishedAction();
                        break;
                }

                // This runs as soon as the handler returns, which for support tools is before the
                // camera move and the delayed use have finished. The list is the same one the
                // handler dispatched, so for attacks it already carries the zeroed reward params.
                if (replayAction.VisualActions != null)
                    BattleService.UpdateEntities(replayAction.VisualActions);

            }, WaitBeforeActionTime);
        }

        private void WaitDelay(UnityAction callback, float seconds)
        {
            // Only one delay can be pending at a time; a call made while waitingRoutine is set is
            // dropped, along with its callback.
            if (waitingRoutine == null)
                waitingRoutine = RoutineRunner.StartCoroutine(WaitingCoroutine(callback, seconds));
        }

        private IEnumerator WaitingCoroutine(UnityAction callback, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            // The field is cleared before the callback runs so that the callback can start a new
            // delay, as the support tool path does when it waits out the target display time.
            waitingRoutine = null;
            callback();
        }

        private void HandleReplayFinishedAction()
        {
            // Sends the stored replay result as a sync confirmation, then ends the command that
            // Execute left waiting.
            DispatchBattleSyncConfirmSignal(ReplayService.BattleResult);
            Release();
        }

        private void HandleUnitAttackAction(ReplayBattleActionData action)
        {
            //currently not needed as we don't show/claim these rewards

            List <LogicActionModel> actions = action.VisualActions;
            // Every visual action in the attack gets zero support tool points and an empty reward
            // array. This writes into the action models' own Params, so the later UpdateEntities
            // call sees the same changed values.
            for (int i = 0; i < actions.Count; i++)
            {
                actions[i].Params["SupportToolPointsEarned"] = 0;
                actions[i].Params["RewardsInfoList"] = new RewardVO[0];
            }

            AttackEnemyTargetConfirmSignal.Dispatch(actions);
            Release();
        }

        private void HandleUnitMoveAction(ReplayBattleActionData action)
        {
            List<LogicActionModel> actions = action.VisualActions;

            BattleService.UpdateEntities(actions);
            MoveUnitConfirmSignal.Dispatch(actions);

            Release();
        }

        private void HandleUnitSpawnAction(ReplayBattleActionData action)
        {
            // The action's UnitId is resolved through the replay service to a ServerEntityKey, and
            // the unit is spawned at the target cell at once, before the camera moves there.
            ServerEntityKey key = ReplayService.GetEntityById((int)action.UnitId);
            IUnitModel unit = BattleService.SpawnUnit(key, action.TargetPosition);

            SpawnUnitConfirmVO confirmVo = new SpawnUnitConfirmVO();
            confirmVo.SpawnStatus = SpawnUnitStatus.SpawnSuccess;
            confirmVo.SpawnedUnit = unit;
            confirmVo.IsSpawnedForHardCurrency = action.UseHardCurrency;
            confirmVo.RemainingAllowedUnitsToSpawn = BattleService.GetRemainingPlayerUnitSpawnCount();
            // Replay spawns are free: the cost is zero and the status is always success, while the
            // hard currency flag is copied from the recording.
            confirmVo.UnitSpawnCost = 0;

            MoveCameraToTargetPoint(action.TargetPosition, delegate
            {
                SpawnUnitConfirmSignal.Dispatch(confirmVo);
            });

            // Release does not wait for the camera; the spawn confirmation is dispatched later
            // from the camera callback, after the command has already released itself.
            Release();
        }

        private void HandleSupportToolAction(ReplayBattleActionData action)
        {
            // After the camera reaches the target, the steps are: show the selected tool, show its
            // target on the cell, wait SupportToolTargetShownTime (0.7 s), then call
            // UseSupportTool, which fires the tool and releases the command.
            MoveCameraToTargetPoint(action.TargetPosition, delegate
            {
                int supportToolId = (int)action.UnitId;

                //show the body of the selection to the user after the camera move before the explosion
                MonoSingleton<VisualEventManager>.Instance.OnWillSelectSupportTool(supportToolId);
                SupportToolSelectedConfirmSignal.Dispatch(supportToolId);

                //show the target that will be used
                MonoSingleton<VisualEventManager>.Instance.OnWillCreateSupportToolTarget(action.TargetPosition);
                CreateSupportToolTargetSignal.Dispatch(new CreateSupportToolTargetVO()
                {
                    GridIndex = action.TargetPosition,
                    SupportToolId = supportToolId,
                });

                WaitDelay(()=>
                {
                    UseSupportTool(action);
                },  SupportToolTargetShownTime);

            });
        }
        
        /// <summary>
        /// Switches to the combat camera, converts the grid cell to a world position, and hands the
        /// callback to CameraManager together with that point.
        /// </summary>
        private void MoveCameraToTargetPoint(GridIndex targetPoint, System.Action callback)
        {
            CameraManager cameraManager = MonoSingleton<CameraManager>.Instance;
            cameraManager.SetCombatCamera();
            cameraManager.SetCombatCameraTargetPoint(MapHelper.GetWorldPosition(targetPoint), -1f, callback);
        }

        private void UseSupportTool(ReplayBattleActionData action)
        {
            CameraManager cameraManager = MonoSingleton<CameraManager>.Instance;
            cameraManager.SetCombatCamera();

            //lets the other systems know what tool has been selected from the player's inventory
            MonoSingleton<VisualEventManager>.Instance.OnWillUseSupportTool(MonoSingleton<MapManager>.Instance.SelectedSupportToolId);

            //lets the other systems know that this tool has been used, and prepare the consequence visuals
            UseSupportToolConfirmVO confirmVO = new UseSupportToolConfirmVO
            {
                UseHardCurrency = false,
                SupportToolCost = 0,
                PointsEarned = 0,
                Status = SupportToolUseStatus.Success,
                LogicActionModelList = action.VisualActions,
                SupportToolUsePosition = action.TargetPosition,
            };

            // The VO carries zero cost and zero points plus the recorded visual actions, so
            // listeners get the tool's effect from the recording.
            UseSupportToolConfirmSignal.Dispatch(confirmVO);

            Release();
        }

        /// <summary>
        /// Builds a logged-out sync result whose rewards, loot boxes and unit XP lists are all
        /// empty, and always dispatches it with Success.
        /// </summary>
        private void DispatchBattleSyncConfirmSignal(ReplayBattleStatus state)
        {
            // Workaround for disabled rewards popups
            BattleSyncConfirmVo battleSyncConfirmVo = new BattleSyncConfirmVo()
            {
                IsLoggedIn = false,
                BattleState = ReplayBattleStatusToBattleState(state),
                Rewards = new List<RewardVO>(),
                LootBoxes = new List<RewardVO>(),
                Units = new List<UnitInfoGainedXpVO>(),
            };
            BattleSyncConfirmSignal.Dispatch(battleSyncConfirmVo, CommandStatusEnum.Success);
        }

        /// <summary>
        /// Reads the action at NextActionIndex and advances the index even when no action is found,
        /// so each execution uses up one index.
        /// </summary>
        private ReplayBattleActionData GetNextAction()
        {
            ReplayBattleActionData replayAction = ReplayService.GetAction(ReplayService.NextActionIndex);
            ReplayService.NextActionIndex++;

            return replayAction;
        }

        /// <summary>
        /// WON maps to PlayerWon and LOST maps to PlayerLost; any other status gives
        /// BattleState.None.
        /// </summary>
        private BattleState ReplayBattleStatusToBattleState(ReplayBattleStatus state)
        {
            switch (state)
            {
                case ReplayBattleStatus.WON:
                    return BattleState.PlayerWon;
                case ReplayBattleStatus.LOST:
                    return BattleState.PlayerLost;
                default:
                    return BattleState.None;
            }
        }

    }

}
