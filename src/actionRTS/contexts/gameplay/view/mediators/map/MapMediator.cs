/*
 * Connects the map view and player touch input to the gameplay signal flow. OnRegister subscribes
 * to the Confirm signals and to VisualEventManager events, and OnRemove removes each of them.
 * Nothing is built until GetMapModelConfirmSignal delivers the map; that creates the map objects
 * and only then binds tap and long-tap input. A tap is raycast and routed by the hit object's tag
 * to a handler. The handler usually raises a VisualEventManager "Will" event first, so the view
 * reacts at once, and then dispatches a request signal. The matching Confirm handler passes the
 * result to MapManager and starts animations through AnimationManager. Two fields,
 * lastAttackCommand and unitMovePosForAttack, carry the auto-attack loop across these calls: a
 * confirmed attack is dispatched again on each in-progress battle commit until something clears
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.commons.constants;
using com.elroria.actionRTS.commons.map.utils.helpers;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.actions.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.events.vo;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.commons;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.utils.tracking.constants;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.ggLog;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.map
{
    public class MapMediator : Mediator
    {
        /// <summary>
        /// Sentinel tile meaning "no move is needed before attacking". unitMovePosForAttack starts
        /// with this value and is reset to it, and HandleTapOnBuilding compares against it to
        /// choose between moving and attacking.
        /// </summary>
        private static readonly GridIndex DefaultGridPosition = new GridIndex(-1, -1);

        /// <summary>
        /// Attack that is dispatched again while auto-attacking; null means nothing is repeated.
        /// HandleTapOnBuilding sets it. It is cleared when a move ends on another tile, when an
        /// attack or support tool destroys something, when the last shot is used, or when its enemy
        /// or its unit is reported destroyed.
        /// </summary>
        private AttackEnemyTargetVO lastAttackCommand;
        /// <summary>
        /// Tile the selected unit must reach before it can attack the selected enemy. It is taken
        /// from the end of a successful enemy-target path, and OnCommitBattleStateConfirm resets it
        /// to the sentinel when no attack is repeated.
        /// </summary>
        private GridIndex unitMovePosForAttack = DefaultGridPosition;
   
        /// <summary>
        /// Injected members. Each request signal dispatched here has a Confirm counterpart, and
        /// OnRegister attaches this class's listener to that counterpart.
        /// </summary>
        [Inject] public IMapView MapView { get; set; }
        [Inject] public IInputManager InputManager { get; set; }
        [Inject] public IResourcesService ResourcesService { get; set; }
        [Inject] public GetMapModelConfirmSignal GetMapModelConfirmSignal { get; set; }
        [Inject] public UnitSelectedSignal UnitSelectedSignal { get; set; }
        [Inject] public UnitSelectedConfirmSignal UnitSelectedConfirmSignal { get; set; }
        [Inject] public ShowEnemyInfoSignal ShowEnemyInfoSignal { get; set; }
        [Inject] public ShowEnemyInfoConfirmSignal ShowEnemyInfoConfirmSignal { get; set; }
        [Inject] public CreateTargetSignal CreateTargetSignal { get; set; }
        [Inject] public CreateTargetConfirmSignal CreateTargetConfirmSignal { get; set; }
        [Inject] public MoveUnitSignal MoveUnitSignal { get; set; }
        [Inject] public MoveUnitConfirmSignal MoveUnitConfirmSignal { get; set; }
        [Inject] public SelectEnemyTargetSignal SelectEnemyTargetSignal { get; set; }
        [Inject] public SelectEnemyTargetConfirmSignal SelectEnemyTargetConfirmSignal { get; set; }
        [Inject] public AttackEnemyTargetSignal AttackEnemyTargetSignal { get; set; }
        [Inject] public AttackEnemyTargetConfirmSignal AttackEnemyTargetConfirmSignal { get; set; }
        [Inject] public CommitBattleActionConfirmSignal CommitBattleActionConfirmSignal { get; set; }
        [Inject] public BattleSyncConfirmSignal BattleSyncConfirmSignal { get; set; }
        [Inject] public SpawnUnitSignal SpawnUnitSignal { get; set; }
        [Inject] public SpawnUnitConfirmSignal SpawnUnitConfirmSignal { get; set; }
        [Inject] public AttackEnemyNavigationEventSignal AttackEnemyNavigationEventSignal { get; set; }
        [Inject] public ShowTextAlertSignal ShowTextAlertSignal { get; set; }
        [Inject] public UseSupportToolSignal UseSupportToolSignal { get; set; }
        [Inject] public UseSupportToolConfirmSignal UseSupportToolConfirmSignal { get; set; }
        [Inject] public SupportToolSelectedConfirmSignal SupportToolSelectedConfirmSignal { get; set; }
        [Inject] public CreateSupportToolTargetSignal CreateSupportToolTargetSignal { get; set; }
        [Inject] public CreateSupportToolTargetConfirmSignal CreateSupportToolTargetConfirmSignal { get; set; }
        [Inject] public OpenDialogSignal OpenDialogSignal { get; set; }
        [Inject] public OpenShopDialogSignal OpenShopDialogSignal { get; set; }
        [Inject] public ShowFloatingNumberSignal ShowFloatingNumber { get; set; }

#region SRC function

        /// <summary>
        /// Every listener added here has a matching removal in OnRemove. A new subscription needs
        /// both lines. VisualEventManager is a shared singleton, so a handler left attached would
        /// keep being called and keep this mediator referenced after it is removed.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();

            // view events
            GetMapModelConfirmSignal.AddListener(OnGetMapModelConfirm);
            // The Confirm handlers receive the results of requests dispatched by this class and by
            // other senders, and apply those results to MapManager, the view and the animations.
            UnitSelectedConfirmSignal.AddListener(OnUnitSelectedConfirm);
            ShowEnemyInfoConfirmSignal.AddListener(OnShowEnemyInfoConfirm);
            CreateTargetConfirmSignal.AddListener(OnCreateTargetConfirm);
            MoveUnitConfirmSignal.AddListener(OnMoveUnitConfirm); 
            SelectEnemyTargetConfirmSignal.AddListener(OnSelectEnemyTargetConfirm);
            AttackEnemyTargetConfirmSignal.AddListener(OnAttackEnemyTargetConfirm);
            CommitBattleActionConfirmSignal.AddListener(OnCommitBattleStateConfirm);
            BattleSyncConfirmSignal.AddListener(OnBattleSyncConfirm);
            SpawnUnitConfirmSignal.AddListener(OnSpawnUnitConfirm);
            AttackEnemyNavigationEventSignal.AddListener(OnAttackEnemyNavigationEvent);
            UseSupportToolConfirmSignal.AddListener(OnUseSupportToolConfirmSignal);
            SupportToolSelectedConfirmSignal.AddListener(OnSupportToolSelectedConfirmSignal);
            CreateSupportToolTargetConfirmSignal.AddListener(OnCreateSupportToolTargetConfirm);

            //map view events
            VisualEventManager.Instance.OnWillSelectUnit += OnWillSelectUnit;
            VisualEventManager.Instance.OnWillCreateTarget += OnWillCreateTarget;
            VisualEventManager.Instance.OnWillSelectEnemyTarget += OnWillSelectEnemyTarget;
            VisualEventManager.Instance.OnWillShowEnemyInfo += OnWillShowEnemyInfo;
            VisualEventManager.Instance.OnWillCancelActions += OnWillCancelActions;
            VisualEventManager.Instance.OnWillSpawnUnit += OnWillSpawnUnit;
            VisualEventManager.Instance.OnWillSelectSupportTool += OnWillSelectSupportTool;
            VisualEventManager.Instance.OnWillCreateSupportToolTarget += OnWillCreateSupportToolTarget;
            VisualEventManager.Instance.OnWillUseSupportTool += OnWillUseSupportTool;
            VisualEventManager.Instance.OnEnemyDamage += OnEnemyDamage;
            VisualEventManager.Instance.OnUnitDamage += OnUnitDamage;
            VisualEventManager.Instance.OnEnemyDestroyed += OnEnemyDestroyed;
            VisualEventManager.Instance.OnUnitDestroyed += OnUnitDestroyed;
            VisualEventManager.Instance.OnEnemyDamagedBySupportTool += OnEnemyDamagedBySupportTool;
        }

        public void Start()
        {
        }

        /// <summary>
        /// Mirrors OnRegister line for line, so each delegate removed here is the same method group
        /// that was added.
        /// </summary>
        public override void OnRemove()
        {
            base.OnRemove();

            GetMapModelConfirmSignal.RemoveListener(OnGetMapModelConfirm);
            UnitSelectedConfirmSignal.RemoveListener(OnUnitSelectedConfirm);
            ShowEnemyInfoConfirmSignal.RemoveListener(OnShowEnemyInfoConfirm);
            CreateTargetConfirmSignal.RemoveListener(OnCreateTargetConfirm);
            MoveUnitConfirmSignal.RemoveListener(OnMoveUnitConfirm); 
            SelectEnemyTargetConfirmSignal.RemoveListener(OnSelectEnemyTargetConfirm);
            AttackEnemyTargetConfirmSignal.RemoveListener(OnAttackEnemyTargetConfirm);
            CommitBattleActionConfirmSignal.RemoveListener(OnCommitBattleStateConfirm);
            BattleSyncConfirmSignal.RemoveListener(OnBattleSyncConfirm);
            SpawnUnitConfirmSignal.RemoveListener(OnSpawnUnitConfirm);
            AttackEnemyNavigationEventSignal.RemoveListener(OnAttackEnemyNavigationEvent);
            UseSupportToolConfirmSignal.RemoveListener(OnUseSupportToolConfirmSignal);
            SupportToolSelectedConfirmSignal.RemoveListener(OnSupportToolSelectedConfirmSignal);
            CreateSupportToolTargetConfirmSignal.RemoveListener(OnCreateSupportToolTargetConfirm);

            //map view events
            VisualEventManager.Instance.OnWillSelectUnit -= OnWillSelectUnit;
            VisualEventManager.Instance.OnWillCreateTarget -= OnWillCreateTarget;
            VisualEventManager.Instance.OnWillSelectEnemyTarget -= OnWillSelectEnemyTarget;
            VisualEventManager.Instance.OnWillShowEnemyInfo -= OnWillShowEnemyInfo;
            VisualEventManager.Instance.OnWillCancelActions -= OnWillCancelActions;
            VisualEventManager.Instance.OnWillSpawnUnit -= OnWillSpawnUnit;
            VisualEventManager.Instance.OnWillSelectSupportTool -= OnWillSelectSupportTool;
            VisualEventManager.Instance.OnWillCreateSupportToolTarget -= OnWillCreateSupportToolTarget;
            VisualEventManager.Instance.OnWillUseSupportTool -= OnWillUseSupportTool;
            VisualEventManager.Instance.OnEnemyDamage -= OnEnemyDamage;
            VisualEventManager.Instance.OnUnitDamage -= OnUnitDamage;
            VisualEventManager.Instance.OnEnemyDestroyed -= OnEnemyDestroyed;
            VisualEventManager.Instance.OnUnitDestroyed -= OnUnitDestroyed;
            VisualEventManager.Instance.OnEnemyDamagedBySupportTool -= OnEnemyDamagedBySupportTool;
        }

        /// <summary>
        /// The steps run in this order. The view is sized for the map and battle type, spawn-zone
        /// tiles are highlighted, and the spawn focus tile is converted to a world point. Only then
        /// does MapManager create the map objects as part of this mediator's gameObject hierarchy.
        /// </summary>
        private void InitMap(IMapModel map, BattleType battleType)
        {
            MapView.Init(map.Size, battleType);
            MapView.HighlightSpawnZoneTiles(map.GetTilesOfSelectedSpawnZone());
            MapView.SpawnFocusPoint = MapViewUtils.GetWorldPosition(MapView, map.SpawnZoneFocusTile);
            MapManager.Instance.PopulateMap(gameObject, map);
        }

        /// <summary>
        /// Puts input into the player default state and binds simple tap and long-tap start for the
        /// PlayerControlDefault action set. The camera view area is then limited to the map view,
        /// using the vertical tile offset.
        /// </summary>
        private void InitInput()
        {
            InputManager.State = InputManagerState.PlayerDefault;
            InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.SimpleTap, OnPlayerControlSimpleTap);
            InputManager.AddAction(ActionSet.PlayerControlDefault, Touches.LongTapStart, OnPlayerControlLongTapStart);
            
            // Init view area
            CameraManager.Instance.InitViewArea(MapView.ViewArea, MapView.TileOffset.y);
        }

        /// <summary>
        /// Treats the navigation event as a tap on the target's own transform at its own position,
        /// so it goes through the same tag routing as a real tap. The target view is looked up by
        /// id and used directly, so the target must still be on the map when this event is raised.
        /// </summary>
        private void OnAttackEnemyNavigationEvent(AttackEnemyNavigationEventVO vo)
        {
            DestructibleView view = MapManager.Instance.GetMapObjectByModelId<DestructibleView>(vo.TargetID);
            HandleTapOnMap(view.transform, view.transform.position);
        }

        #endregion

        #region Utility(public) function

        /// <summary>
        /// Shared by unit taps, support-tool mode taps, turn restoration and the spawn callback, so
        /// every one of those selections follows the same visual-then-request order.
        /// </summary>
        private void DispatchUnitSelectedSignal(ServerEntityKey unitId)
        {
            VisualEventManager.Instance.OnWillSelectUnit(unitId);   // First, show the visual changes
            UnitSelectedSignal.Dispatch(unitId);                    // then send the selection request
        }
        
        #endregion

        #region view event listeners

        // confirm event handlers
        private void OnGetMapModelConfirm(GetMapModelConfirmVO vo)
        {
            // Input is bound only after the map exists, so no tap can be routed before MapManager
            // holds the map objects it looks up.
            InitMap(vo.Map, vo.BattleType);

            InitInput();
        }

        private void OnUnitSelectedConfirm(IUnitModel unit, List<IWeapon> enemies)
        {
            // Only the unit is passed on; MapManager uses it to show the confirmed selection.
            MapManager.Instance.OnUnitSelectedConfirm(unit);
        }

        private void OnShowEnemyInfoConfirm(WeaponShadowingVO weaponShadowingVo)
        {
            MapManager.Instance.OnShowEnemyInfoConfirm(weaponShadowingVo.TilesInRangeWithShadowing);
        }

        /// <summary>
        /// On success MapManager draws the path along with the enemies and reactions along it. A
        /// NoValidPath error shows a warning and raises OnWillCancelActions, which undoes the
        /// visual step started by OnWillCreateTarget. Any other error is only logged.
        /// </summary>
        private void OnCreateTargetConfirm(CreateTargetConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                MapManager.Instance.OnCreateTargetConfirm(vo.Path, vo.EnemiesAlongPath, vo.EnemyReactions);
                return;
            }

            switch (vo.Error)
            {
                case CreateTargetConfirmVO.ErrorType.NoValidPath:
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_combat_noPathToTarget"));
                    VisualEventManager.Instance.OnWillCancelActions();
                    break;
                default:
                    GGLog.LogError("Unhandled error: " + vo.Error, LogMessageType.UserInterface);
                    break;
            }
        }

        private void OnMoveUnitConfirm(List<LogicActionModel> actions)
        {
            // A null or empty list is ignored entirely: auto-attack state, MapManager and
            // animations all stay unchanged.
            if (actions == null || actions.Count <= 0)
            {
                return;
            }

            // Only the first UnitMove action is inspected, because the loop breaks after it.
            // Actions of other types are skipped.
            for (int i = 0; i < actions.Count; i++)
            {
                if (actions[i].Type != ActionType.UnitMove)
                {
                    continue;
                }

                List<GridIndex> path = actions[i].Params["Path"] as List<GridIndex>;

                // Keeps the auto-attack only if the move ended on the stored attack tile. Example:
                // with unitMovePosForAttack at (4,2), a path ending at (4,2) keeps
                // lastAttackCommand, while a path ending at (3,2) clears it and turns
                // auto-attacking off. A null or empty path changes nothing.
                if (path != null && path.Count > 0 && path[path.Count - 1] != unitMovePosForAttack)
                {
                    lastAttackCommand = null;
                    MapManager.Instance.IsAutoAttacking = false;
                }

                // Enemy reactions to the move are sub-actions of the move action. A reaction from
                // an enemy whose view is hidden stops auto-attacking, but lastAttackCommand stays
                // set. OnCommitBattleStateConfirm then declines to repeat the attack because
                // IsAutoAttacking is false.
                List<LogicActionModel> subActionList = actions[i].SubActions;
                for (int j = 0; j < subActionList.Count; j++)
                {
                    LogicActionModel subAction = subActionList[j];
                    if (subAction.Type == ActionType.EnemyReaction)
                    {
                        ServerEntityKey enemyId = (ServerEntityKey)subAction.Params["EnemyId"];
                        // The view is used without a null check, so every reacting enemy must have
                        // a view on the map.
                        IEnemyWeaponView view = MapManager.Instance.GetMapObjectByModelId<IEnemyWeaponView>(enemyId);
                        if (view.IsHidden)
                        {
                            MapManager.Instance.IsAutoAttacking = false;
                        }
                    }
                }

                break;
            }

            // MapManager is told about the move before the animations start, and the animations
            // run for the whole list, not just the inspected action.
            MapManager.Instance.OnMoveUnitConfirm();

            // Perform action
            AnimationManager.Instance.PerformActions(actions, gameObject, CameraManager.Instance.IsActionCameraOff);
        }

        private void OnSelectEnemyTargetConfirm(SelectEnemyTargetConfirmVO vo)
        {
            // On success the select sound plays and the attack tile is stored before MapManager
            // shows the target and path.
            if (vo.Status == CommandStatusEnum.Success)
            {
                AudioManager.Instance.Play(AudioClipEnum.SFX_GUI_GeneralTargetSelect);
                // The last path tile becomes the move-before-attack tile only when the path has
                // more than one entry. Example: path (2,2),(3,2),(4,2) stores (4,2). A path with
                // one or zero entries stores the sentinel, so the next tap on this enemy attacks
                // without moving.
                unitMovePosForAttack = vo.Path.Count > 1 ? vo.Path[vo.Path.Count - 1] : DefaultGridPosition;
                MapManager.Instance.OnSelectEnemyTargetConfirm(vo.Target, vo.Path, vo.EnemiesAlongPath, vo.EnemyReactions);

                return;
            }

            // Each known error shows its own warning, and unknown errors are only logged. Unlike
            // OnCreateTargetConfirm, no visual cancel is raised here.
            switch (vo.Error)
            {
                case SelectEnemyTargetConfirmVO.ErrorType.NoValidPath:
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_combat_noPathToTarget"));
                    break;
                case SelectEnemyTargetConfirmVO.ErrorType.NoShotsLeft:
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_noRemainingMortarAttacks"));
                    break;
                default:
                    GGLog.LogError("Unhandled error: " + vo.Error, LogMessageType.UserInterface);
                    break;
            }
        }

        /// <summary>
        /// A null or empty result is ignored. Otherwise lastAttackCommand is cleared if anything is
        /// destroyed or the attack used its last shot; clearing it stops OnCommitBattleStateConfirm
        /// from sending the attack again. MapManager is updated before the animations run.
        /// </summary>
        private void OnAttackEnemyTargetConfirm(List<LogicActionModel> actions)
        {
            if (actions != null && actions.Count > 0)
            {
                if (WillDestroyUnitOrEnemy(actions))
                {
                    lastAttackCommand = null;
                }

                if (WillConsumeLastShot(actions))
                {
                    lastAttackCommand = null;
                }

                MapManager.Instance.OnAttackEnemyTargetConfirm();

                AnimationManager.Instance.PerformActions(actions, gameObject, CameraManager.Instance.IsActionCameraOff);
            }
        }

        /// <summary>
        /// Returns true at the first EnemyDestroyed or UnitDestroyed action. Only top-level actions
        /// are checked, not sub-actions.
        /// </summary>
        private bool WillDestroyUnitOrEnemy(List<LogicActionModel> actions)
        {
            for (int i = 0; i < actions.Count; i++)
            {
                LogicActionModel action = actions[i];
                if (action.Type == ActionType.EnemyDestroyed || action.Type == ActionType.UnitDestroyed)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the first UnitAttack action decides the result. It returns true when that action's
        /// ShotInfo is missing or its first entry is OutOfShots, and false when the list has no
        /// UnitAttack at all. Example: actions [UnitMove, UnitAttack with OutOfShots true] gives
        /// true.
        /// </summary>
        private bool WillConsumeLastShot(List<LogicActionModel> actions)
        {
            for (int i = 0; i < actions.Count; i++)
            {
                LogicActionModel action = actions[i];
                if (action.Type != ActionType.UnitAttack)
                {
                    continue;
                }

                List<ShotInfoVO> shotInfoList = action.Params["ShotInfo"] as List<ShotInfoVO>;
                return shotInfoList == null || shotInfoList[0].OutOfShots == true;
            }

            return false;
        }
        
        /// <summary>
        /// Reacts only to InProgress commits; other battle states do nothing here. If an attack is
        /// stored and auto-attacking is still on, that attack is sent again and player control is
        /// not restored. This repeats on each in-progress commit until the command is cleared or
        /// auto-attacking is switched off.
        /// </summary>
        private void OnCommitBattleStateConfirm(CommitBattleActionConfirmVO confirmVO)
        {
            if (confirmVO.BattleState == BattleState.InProgress)
            {
                if (lastAttackCommand != null && MapManager.Instance.IsAutoAttacking)
                {
                    AttackEnemyTargetSignal.Dispatch(lastAttackCommand);
                }
                else
                {
                    // With no attack repeated, the turn is handed back to the player. The attack
                    // tile is reset, destroyed objects are removed, and the player turn starts.
                    // Then the last played unit is selected, or the next alive spawned unit if
                    // that fails; if neither succeeds, no unit is selected.
                    this.unitMovePosForAttack = DefaultGridPosition;

                    MapManager.Instance.RemoveDestroyedObjects();                      // Remove destroyed objects
                    GameStateManager.Instance.StartPlayerTurn();                       // Restore player control
                    ServerEntityKey selectedUnitId;
                    if (MapManager.Instance.TrySelectLastPlayedUnit(out selectedUnitId)   // Select last played unit
                        || MapManager.Instance.TrySelectNextAliveSpawnedPlayerUnit(out selectedUnitId))  // or just the next one
                    {    
                        DispatchUnitSelectedSignal(selectedUnitId);
                    }
                }
            }
        }

        private void OnBattleSyncConfirm(BattleSyncConfirmVo vo, CommandStatusEnum commandStatus)
        {
            // Any battle sync confirmation ends the game, whatever its contents or status.
            GameStateManager.Instance.GameOver();
        }

        private void OnSpawnUnitConfirm(SpawnUnitConfirmVO spawnConfirmVo)
        {
            // Only SpawnSuccess places a unit. The other statuses show a dialog or a warning.
            switch (spawnConfirmVo.SpawnStatus)
            {
                case SpawnUnitStatus.SpawnSuccess:
                    // The callback runs once MapManager has the unit view. A null view skips the
                    // cost number and spawn effect, but the selection is still dispatched by model
                    // id.
                    MapManager.Instance.SpawnUnit(spawnConfirmVo, gameObject, unit =>
                    {
                        if (unit != null)
                        {
                            // The cost is shown only when it is not zero, with a hard-currency or
                            // fuel icon. Air units get an extra offset of 200 so the number is
                            // placed apart from the unit.
                            if (spawnConfirmVo.UnitSpawnCost != 0)
                            {
                                ShowFloatingNumber.Dispatch(new FloatingNumberVO()
                                {
                                    Type = FloatingNumberType.Negative,
                                    Icon = spawnConfirmVo.IsSpawnedForHardCurrency ? FloatingNumberIcon.HardCurrency : FloatingNumberIcon.Fuel,
                                    Value = spawnConfirmVo.UnitSpawnCost,
                                    TargetPosition = unit.transform.position,
                                    AdditionalOffset = (spawnConfirmVo.SpawnedUnit.Type == UnitType.Air) ? 200 : 0,
                                });
                            }

                            MapView.ShowUnitSpawnEffect(unit.transform.position);
                        }

                        // The new unit is selected once its view exists (its asset may still be
                        // loading when the spawn is confirmed), so the player can act with it at once.
                        DispatchUnitSelectedSignal(spawnConfirmVo.SpawnedUnit.ModelUniqueId);
                    });
                    // Player control resumes without delay.
                    GameStateManager.Instance.StartPlayerAction(0f);

                    // A negative remaining count shows no alert. Example: -1 shows nothing, while
                    // 0 shows an alert with amount "0".
                    if (spawnConfirmVo.RemainingAllowedUnitsToSpawn >= 0)
                    {
                        ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Info, "alert_combat_amountUnitSpawnsRemaining", new Hashtable { { "{AMOUNT}", spawnConfirmVo.RemainingAllowedUnitsToSpawn.ToString() } }));
                    }

                    break;
                case SpawnUnitStatus.NotEnoughHardCurrency:
                    // The shortfall is the spawn cost minus the player's current hard currency.
                    // Example: cost 50 with 20 owned shows 30 missing. The buy action opens the
                    // hard-currency shop tagged with the SpawnUnit click source.
                    OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingHCDialog"), new MissingHCDialogPropertiesVO()
                    {
                        MissingHardCurrency = spawnConfirmVo.UnitSpawnCost - ResourcesService.GetPlayerHardCurrencyAmount(),
                        OnBuyHardCurrency = () =>
                        {
                            OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.SpawnUnit, ShopTypeEnum.HardCurrencyShop);
                        }
                    }), DialogPriority.ForceForeground);
                    break;
                // These three failure statuses all show the same spawn-zone warning key.
                case SpawnUnitStatus.ErrorInvalidUnit:
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_tryingToSpawnOutsideOfSpawnZone"));
                    break;
                case SpawnUnitStatus.ErrorInvalidSpawnPoint:
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_tryingToSpawnOutsideOfSpawnZone"));
                    break;
                case SpawnUnitStatus.ErrorSpawnPointBlocked:
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_tryingToSpawnOutsideOfSpawnZone"));
                    break;
                case SpawnUnitStatus.ErrorSpawnLimitReached:
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_combat_unitSpawnLimitReached"));
                    break;
            }
        }

        private void OnUseSupportToolConfirmSignal(UseSupportToolConfirmVO vo)
        {
            // MapManager gets the result before the status is checked, so it sees failures as well
            // as successes.
            MapManager.Instance.OnUseSupportToolConfirm(vo);

            switch (vo.Status)
            {
                case SupportToolUseStatus.Success:
                    // A destroying strike also ends any stored auto-attack.
                    if (WillDestroyUnitOrEnemy(vo.LogicActionModelList))
                    {
                        lastAttackCommand = null;
                    }

                    // The cost number and the animations are started inside the callback given to
                    // SetCombatCameraTargetPoint, so they begin only when CameraManager invokes
                    // it. The cost uses a hard-currency or soft-currency icon, unlike the fuel
                    // icon used for spawning.
                    CameraManager.Instance.SetCombatCameraTargetPoint(MapHelper.GetWorldPosition(vo.SupportToolUsePosition), -1, () =>
                    {
                        if (vo.SupportToolCost != 0)
                        {
                            ShowFloatingNumber.Dispatch(new FloatingNumberVO()
                            {
                                Type = FloatingNumberType.Negative,
                                Icon = vo.UseHardCurrency ? FloatingNumberIcon.HardCurrency : FloatingNumberIcon.SoftCurrency,
                                Value = vo.SupportToolCost,
                                TargetPosition = MapHelper.GetWorldPosition(vo.SupportToolUsePosition)
                            });
                        }

                        AnimationManager.Instance.PerformActions(vo.LogicActionModelList, gameObject, CameraManager.Instance.IsActionCameraOff);
                    });
                    break;
                case SupportToolUseStatus.NotEnoughHardCurrency:
                    // Same shortfall rule as spawning. Example: cost 100 with 40 owned shows 60
                    // missing. The shop is opened tagged with the UseSupportTool click source.
                    var missingHCAmount = vo.SupportToolCost - ResourcesService.GetPlayerHardCurrencyAmount();
                    UnityAction onBuy = () =>
                    {
                        OpenShopDialogSignal.Dispatch(ClickSourceIdConstants.UseSupportTool, ShopTypeEnum.HardCurrencyShop);
                    };

                    OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingHCDialog"), new MissingHCDialogPropertiesVO()
                    {
                        MissingHardCurrency = missingHCAmount,
                        OnBuyHardCurrency = onBuy
                    }), DialogPriority.ForceForeground);
                    break;
                default:
                    // Every status other than Success and NotEnoughHardCurrency shows the
                    // invalid-target warning.
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_invalidAirStrikeTarget"));
                    break;
            }
        }

        private void OnSupportToolSelectedConfirmSignal(int supportToolId)
        {
            MapManager.Instance.OnSupportToolSelectedConfirm(supportToolId);
        }

        private void OnCreateSupportToolTargetConfirm(CreateSupportToolTargetConfirmVO vo)
        {
            // MapManager shows the new target area first. An empty affected-tile list then adds a
            // warning, so AffectedTiles must never be null.
            MapManager.Instance.OnCreateSupportToolTargetConfirm(vo);

            if (vo.AffectedTiles.Count == 0)
            {
                ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_invalidAirStrikeTarget"));
            }
        }

        // map view event listeners
        private void OnWillSelectUnit(ServerEntityKey unitId)
        {
            // These "Will" handlers only forward to MapManager the visual step that comes before
            // each request. They carry no logic of their own.
            MapManager.Instance.WillSelectUnit(unitId);
        }

        private void OnWillCreateTarget()
        {
            MapManager.Instance.WillCreateTarget();
        }

        private void OnWillSelectEnemyTarget()
        {
            MapManager.Instance.WillSelectEnemyTarget();
        }

        private void OnWillShowEnemyInfo(IEnemyWeaponView enemyWeaponView)
        {
            MapManager.Instance.WillShowEnemyInfo(enemyWeaponView);
        }

        private void OnWillCancelActions()
        {
            MapManager.Instance.WillCancelActions();
        }

        private void OnWillSpawnUnit(ServerEntityKey unitId, bool canSpawnForFuel, long spawnCostInFuel)
        {
            MapManager.Instance.WillSpawnUnit(unitId, canSpawnForFuel, spawnCostInFuel);
        }

        private void OnWillSelectSupportTool(int supportToolId)
        {
            MapManager.Instance.WillSelectSupportTool(supportToolId);
        }

        private void OnWillCreateSupportToolTarget(GridIndex gridIndex)
        {
            MapManager.Instance.WillCreateSupportToolTarget(gridIndex);
        }

        private void OnWillUseSupportTool(int supportToolId)
        {
            MapManager.Instance.WillUseSupportTool(supportToolId);
        }

        private void OnEnemyDamage(DamageEventVO eventVO)
        {
            // The shooter is cast to the concrete UnitView, so damage to an enemy must come from a
            // player unit view. The order is sound, then the damage applied to the target view,
            // then the hit effect at the target's aim point, then a negative number showing damage
            // and bonus.
            IDestructibleView targetView = MapManager.Instance.GetMapObjectByModelId<IDestructibleView>(eventVO.TargetId);
            UnitView shooterView = (UnitView)MapManager.Instance.GetMapObjectByModelId<IDestructibleView>(eventVO.ShooterId);

            // Play sounds
            AudioManager.Instance.Play(shooterView.DamageTargetSound);

            // Apply changes on visual model
            targetView.TakeDamage(eventVO.Damage);

            // Visualize it!
            shooterView.DisplayHitEffectOnTarget(targetView.AimPoint.position);

            ShowFloatingNumber.Dispatch(new FloatingNumberVO()
            {
                Type = FloatingNumberType.Negative,
                Icon = FloatingNumberIcon.None,
                Value = eventVO.Damage,
                BonusValue = eventVO.BonusDamage,
                TargetPosition = targetView.Object.transform.position,
            });
        }

        private void OnEnemyDamagedBySupportTool(ServerEntityKey enemyId, float healthPoints, bool willDestroy)
        {
            // A missing target view is tolerated here, and the number is shown without a bonus
            // value.
            IDestructibleView targetView = MapManager.Instance.GetMapObjectByModelId<IDestructibleView>(enemyId);

            if (targetView != null)
            {
                // Apply changes on visual model
                targetView.TakeDamage(healthPoints);

                ShowFloatingNumber.Dispatch(new FloatingNumberVO()
                {
                    Type = FloatingNumberType.Negative,
                    Icon = FloatingNumberIcon.None,
                    Value = healthPoints,
                    TargetPosition = targetView.Object.transform.position,
                });
            }
        }

        private void OnEnemyDestroyed(ServerEntityKey enemyId, GridIndex enemyPosition, RewardVO[] rewardsList)
        {
            // A destroyed enemy that was the auto-attack target ends the loop.
            if (lastAttackCommand != null && lastAttackCommand.EnemyUniqueId == enemyId)
            {
                lastAttackCommand = null;
            }

            // The grid position is converted to a world point once and shared by all of the reward
            // numbers.
            Vector3 enemyWorldPosition = MapHelper.GetWorldPosition((Vector2)enemyPosition);
            for (int i = 0; i < rewardsList.Length; i++)
            {
                // Only positive amounts show a number. The one reward id compared here gets the
                // Diamonds icon, and every other reward id gets SoftCurrency.
                if (rewardsList[i].Amount > 0)
                {
                    ShowFloatingNumber.Dispatch(new FloatingNumberVO()
                    {
                        Type = FloatingNumberType.Positive,
                        Icon = (rewardsList[i].RewardId == 101003002) ? FloatingNumberIcon.Diamonds : FloatingNumberIcon.SoftCurrency,
                        Value = rewardsList[i].Amount,
                        BonusValue = rewardsList[i].BonusAmount,
                        TargetPosition = enemyWorldPosition,
                    });
                }
            }

            // MapManager is told about the destruction after the reward numbers are dispatched.
            MapManager.Instance.OnEnemyDestroyedConfirm(enemyId);
        }

        private void OnUnitDestroyed(ServerEntityKey unitId, GridIndex gridPosition)
        {
            // Only the stored attacker is compared; the grid position is not used.
            if (lastAttackCommand != null && lastAttackCommand.UnitUniqueId == unitId)
            {
                lastAttackCommand = null;
            }
        }

        private void OnUnitDamage(DamageEventVO eventVO)
        {
            // Mirrors OnEnemyDamage with the roles swapped. The shooter is an enemy weapon view,
            // and its hit effect takes the target view itself rather than an aim point.
            IDestructibleView targetView = MapManager.Instance.GetMapObjectByModelId<IDestructibleView>(eventVO.TargetId);
            IEnemyWeaponView shooterView = MapManager.Instance.GetMapObjectByModelId<IEnemyWeaponView>(eventVO.ShooterId);

            // Play sounds
            AudioManager.Instance.Play(shooterView.DamageTargetSound);

            // Apply changes on visual model
            targetView.TakeDamage(eventVO.Damage);

            // Visualize it!
            shooterView.DisplayHitEffectOnTarget(targetView);

            ShowFloatingNumber.Dispatch(new FloatingNumberVO()
            {
                Type = FloatingNumberType.Negative, 
                Icon = FloatingNumberIcon.None,
                Value = eventVO.Damage,
                BonusValue = eventVO.BonusDamage,
                TargetPosition = targetView.Object.transform.position,
            });
        }
        #endregion

        #region Mouse/Finger input

        private void OnPlayerControlSimpleTap(Gesture gesture)
        {
            // A raycast that hits nothing leaves the transform null, and both handlers then return
            // at once.
            RaycastHit hit = CameraManager.Instance.Raycast(gesture);
            Transform hitObjectTransform = hit.transform;

            // While a support tool is selected, every tap goes to the support-tool handler, so no
            // move or attack can start from a tap.
            if (MapManager.Instance.IsSupportToolSelected)
            {
                HandleSupportToolAreaSelection(hitObjectTransform, hit.point);
            }
            else
            {
                HandleTapOnMap(hitObjectTransform, hit.point);
            }
        }

        private void HandleTapOnMap(Transform hitObjectTransform, Vector3 hitPoint)
        {
            if (hitObjectTransform == null)
            {
                return;
            }

            // Routing by tag. Terrain and Decoration share the move-target handler, and Tower and
            // Building share the enemy handler. Any other tag does nothing.
            switch (hitObjectTransform.tag)
            {
                case "Unit":
                    HandleTapOnUnit(hitObjectTransform);
                    break;
                case "SpawnTile":
                    HandleTapOnSpawnUnit(hitPoint);
                    break;
                case "Terrain":
                case "Decoration":
                    HandleTapOnDecoration(hitPoint);
                    break;
                case "MoveTarget":
                    HandleTapOnTarget(hitPoint);
                    break;
                case "Tower":
                case "Building":
                    HandleTapOnBuilding(hitObjectTransform);
                    break;
            }
        }

        private void HandleSupportToolAreaSelection(Transform hitObjectTransform, Vector3 hitPoint)
        {
            if (hitObjectTransform == null)
            {
                return;
            }

            // In support-tool mode a unit tap can still change the selected unit on the player's
            // turn; other taps pick tiles.
            if (hitObjectTransform.tag == "Unit")
            {
                IUnitView unitView = hitObjectTransform.GetComponent<IUnitView>();
                if (unitView != null)
                {
                    if (GameStateManager.Instance.CurrentGameState == GameStateManager.GameState.PlayerTurn)
                    {
                        DispatchUnitSelectedSignal(unitView.ModelUniqueId);
                    }
                }
            }
            else
            {
                // The tapped point is clamped onto the map, so taps past the edge pick the nearest
                // border tile.
                GridIndex gridIndex = MapViewUtils.GetGridPosition(MapView, hitPoint);
                gridIndex = MapViewUtils.ClampGridIndex(MapView, gridIndex);
                //Only surrounding tiles, including itself can receive the effect.
                if (MapManager.Instance.IsSupportToolAffectedTile(gridIndex))
                {
                    // The tool is used on the stored target tile, not on the tapped tile. Example:
                    // a first tap at (5,5) creates a target there. A second tap at (5,6), inside
                    // that target's affected area, uses the tool at (5,5).
                    UseSupportToolVO useSupportToolVO = new UseSupportToolVO()
                    {
                        GridIndex = MapManager.Instance.SelectedSupportToolTargetTile,
                        SupportToolId = MapManager.Instance.SelectedSupportToolId,
                    };

                    // Set before a request that leads to animations, as it is before the move and
                    // attack dispatches.
                    CameraManager.Instance.HasCameraActions = true;
                    VisualEventManager.Instance.OnWillUseSupportTool(useSupportToolVO.SupportToolId);

                    UseSupportToolSignal.Dispatch(useSupportToolVO);
                }
                else
                {
                    // The tool id is read before the "Will" event is raised and then sent with the
                    // request for a new target at the tapped tile.
                    int currentSelectedId = MapManager.Instance.SelectedSupportToolId;
                    VisualEventManager.Instance.OnWillCreateSupportToolTarget(gridIndex);

                    CreateSupportToolTargetSignal.Dispatch(new CreateSupportToolTargetVO()
                    {
                        GridIndex = gridIndex,
                        SupportToolId = currentSelectedId,
                    });
                }

                // The sound plays for both using the tool and choosing a new target, but not for
                // unit taps.
                AudioManager.Instance.Play(AudioClipEnum.SFX_GUI_GeneralTargetSelect);
            }
        }

        /// <summary>
        /// Long-tapping a tower or building shows its info only if it is not already the selected
        /// tower. Tiles are unhighlighted whenever it differs, even if the object has no enemy
        /// weapon component.
        /// </summary>
        private void OnPlayerControlLongTapStart(Gesture gesture)
        {
            RaycastHit hit = CameraManager.Instance.Raycast(gesture);

            if (hit.transform != null)
            {
                switch (hit.transform.tag)
                {
                    case "Tower":
                    case "Building":
                        IEnemyWeaponView enemyWeaponView = hit.transform.GetComponent<IEnemyWeaponView>();
                        if (enemyWeaponView != MapManager.Instance.CurrentSelectedTower)
                        {
                            MapView.UnhighlightTiles();
                            if (enemyWeaponView != null)
                            {
                                VisualEventManager.Instance.OnWillShowEnemyInfo(enemyWeaponView);
                                ShowEnemyInfoSignal.Dispatch(enemyWeaponView.ModelUniqueId);
                            }
                        }
                        break;
                }
            }
        }

        #endregion

        #region Touch event-handlers

        /// <summary>
        /// Warns when a unit is waiting to be spawned but the tap landed off the spawn zone. It
        /// runs at the end of the building, decoration and target handlers whether or not they
        /// acted.
        /// </summary>
        private void CheckForSpawnState()
        {
            if (MapManager.Instance.SpawnableUnit != null)
            {
                ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_tryingToSpawnOutsideOfSpawnZone"));
            }
        }

        /// <summary>
        /// A spawn needs the player's turn and a pending spawnable unit; otherwise the tap is
        /// ignored.
        /// </summary>
        private void HandleTapOnSpawnUnit(Vector3 hitPoint)
        {
            GameStateManager gameStateManager = GameStateManager.Instance;

            if (gameStateManager.CurrentGameState != GameStateManager.GameState.PlayerTurn)
            {
                return;
            }

            if (MapManager.Instance.SpawnableUnit == null)
            {
                return;
            }

            // The last argument is the negation of CanSpawnForFuel, so it is false on this branch.
            if (MapManager.Instance.SpawnableUnit.CanSpawnForFuel)
            {
                SpawnUnitSignal.Dispatch(MapManager.Instance.SpawnableUnit.ModelUniqueId, MapViewUtils.GetGridPosition(MapView, hitPoint), !MapManager.Instance.SpawnableUnit.CanSpawnForFuel);
            }
            else
            {
                // The callback keeps the tapped point and reads SpawnableUnit again when it runs.
                // A successful purchase then dispatches the same spawn request.
                UnityAction<CommandStatusEnum> onBuy = (cmdStatus) => // Try to get some fuel
                {
                    if (cmdStatus == CommandStatusEnum.Success)       // Spawn the unit if the fuel was enough
                    {
                        SpawnUnitSignal.Dispatch(MapManager.Instance.SpawnableUnit.ModelUniqueId, MapViewUtils.GetGridPosition(MapView, hitPoint), !MapManager.Instance.SpawnableUnit.CanSpawnForFuel);
                    }
                };

                OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("MissingResourcesDialog"),
                    new MissingResourcesDialogPropertiesVO()
                {
                    MissingFuelAmount = MapManager.Instance.SpawnableUnit.SpawnCostInFuel,
                    OnTapBuyForHardCurrency = onBuy
                }), DialogPriority.ForceForeground);
            }
        }

        private void HandleTapOnBuilding(Transform hitObjectTransform)
        {
            GameStateManager gameStateManager = GameStateManager.Instance;
            // Existing tile highlights and the path are cleared on every building tap, before any
            // check.
            MapView.UnhighlightTiles();
            MapView.HidePath();

            if (MapManager.Instance.CurrentSelectedUnit != null && gameStateManager.CurrentGameState == GameStateManager.GameState.PlayerTurn)
            {
                IModelReference modelReference = hitObjectTransform.GetComponent<IModelReference>();
                if (modelReference != null)
                {
                    // A tap on the enemy that is already selected starts auto-attack. If a move
                    // tile was stored, the unit moves first, and OnMoveUnitConfirm keeps the
                    // command only if the move ends there. Otherwise the attack is sent directly.
                    // Example: a stored tile (4,2) sends a move to (4,2).
                    if (MapManager.Instance.CurrentSelectedEnemy != null && MapManager.Instance.CurrentSelectedEnemy.ModelUniqueId == modelReference.ModelUniqueId)
                    {
                        CameraManager.Instance.HasCameraActions = true;
                        MapManager.Instance.IsAutoAttacking = true;
                        lastAttackCommand = new AttackEnemyTargetVO()
                        {
                            EnemyUniqueId = modelReference.ModelUniqueId,
                            UnitUniqueId = MapManager.Instance.CurrentSelectedUnit.ModelUniqueId
                        };
                        if (unitMovePosForAttack != DefaultGridPosition)
                        {
                            MoveUnitSignal.Dispatch(lastAttackCommand.UnitUniqueId, unitMovePosForAttack);
                        }
                        else
                        {
                            AttackEnemyTargetSignal.Dispatch(lastAttackCommand);
                        }
                    }
                    else
                    {
                        // A tap on any other enemy only asks for it to become the target. The
                        // reply in OnSelectEnemyTargetConfirm stores the attack tile for the next
                        // tap.
                        VisualEventManager.Instance.OnWillSelectEnemyTarget();
                        SelectEnemyTargetVO vo = new SelectEnemyTargetVO()
                        {
                            EnemyUniqueId = modelReference.ModelUniqueId,
                            UnitUniqueId = MapManager.Instance.CurrentSelectedUnit.ModelUniqueId,
                        };
                        SelectEnemyTargetSignal.Dispatch(vo);
                    }
                }
            }

            CheckForSpawnState();
        }

        private void HandleTapOnDecoration(Vector3 hitPoint)
        {
            GameStateManager gameStateManager = GameStateManager.Instance;

            // Create new target node within the level of the current active unit
            if (MapManager.Instance.CurrentSelectedUnit != null && gameStateManager.CurrentGameState == GameStateManager.GameState.PlayerTurn)
            {
                GridIndex targetPosition = MapViewUtils.GetGridPosition(MapView, hitPoint);
                // check if its the current target
                if (MapView.GetCurrentMoveTargetPosition() == targetPosition)
                {
                    CameraManager.Instance.HasCameraActions = true;
                    MoveUnitSignal.Dispatch(MapManager.Instance.CurrentSelectedUnit.ModelUniqueId, targetPosition);
                }
                else
                {
                    VisualEventManager.Instance.OnWillCreateTarget();
                    CreateTargetSignal.Dispatch(targetPosition, MapManager.Instance.CurrentSelectedUnit.ModelUniqueId);
                }
            }

            CheckForSpawnState();
        }

        private void HandleTapOnUnit(Transform hitObjectTransform)
        {
            GameStateManager gameStateManager = GameStateManager.Instance;

            // Objects tagged Unit that have no IUnitView component are ignored.
            IUnitView unitView = hitObjectTransform.GetComponent<IUnitView>();
            if (unitView != null)
            {
                // A unit can only be selected if it's the player's turn
                if (gameStateManager.CurrentGameState == GameStateManager.GameState.PlayerTurn)
                {
                    DispatchUnitSelectedSignal(unitView.ModelUniqueId);
                }
            }
        }

        private void HandleTapOnTarget(Vector3 hitPoint)
        {
            GameStateManager gameStateManager = GameStateManager.Instance;

            // Tapping the move-target marker moves the selected unit to the tile under the tap,
            // without comparing it to the current target as HandleTapOnDecoration does.
            if (MapManager.Instance.CurrentSelectedUnit != null &&
                gameStateManager.CurrentGameState == GameStateManager.GameState.PlayerTurn)
            {
                CameraManager.Instance.HasCameraActions = true;
                MoveUnitSignal.Dispatch(MapManager.Instance.CurrentSelectedUnit.ModelUniqueId, MapViewUtils.GetGridPosition(MapView, hitPoint));
            }

            CheckForSpawnState();
        }

        #endregion
    }
}
