/*
 * Connects the gameplay view and the scene's singleton managers to the app's signals. OnRegister
 * subscribes the handlers, sets up camera, animation and game-state input, and requests
 * support-tool info. A ready model triggers a map-model request, and its confirm stores the map
 * data and seeds the view. When navigation finishes, the mediator selects a unit or focuses the
 * camera. Collect events show a floating star and, past reward thresholds, an alert. Battle sync,
 * retreat and commit callbacks are forwarded to their signals or to GameStateManager.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.commons.constants;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.signals;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.views;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.navigation.signals;
using System;
using System.Collections;
using strange.extensions.mediation.impl;
using UnityEngine;
using Random = UnityEngine.Random;

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators
{
    public class GameplayMediator : Mediator
    {
        [Inject]
        public BattleSyncConfirmSignal BattleSyncConfirmSignal { get; set; }

        [Inject]
        public CommitBattleActionSignal CommitBattleActionSignal { get; set; }

        [Inject]
        public GetMapModelConfirmSignal GetMapModelConfirmSignal { get; set; }        

        [Inject]
        public GetMapModelSignal GetMapModelSignal { get; set; }

        [Inject]
        public GetSupportToolsInfoConfirmSignal GetSupportToolsInfoConfirmSignal { get; set; }

        [Inject]
        public IInputManager InputManager { get; set; }

        [Inject]
        public ModelInfoReadySignal ModelInfoReadySignal { get; set; }

        [Inject]
        public NavigationFinishedSignal NavigationFinishedSignal { get; set; }

        [Inject]
        public OpenBattleDetailDialogSignal OpenBattleDetailDialogSignal { get; set; }

        [Inject]
        public RetreatFromBattleConfirmSignal RetreatFromBattleConfirmSignal { get; set; }
        
        [Inject]
        public ShowTextAlertSignal ShowTextAlertSignal { get; set; }

        [Inject]
        public GetSupportToolsInfoSignal SupportToolsInfoSignal { get; set; }

        [Inject]
        public UnitSelectedSignal UnitSelectedSignal { get; set; }

        [Inject]
        public GameplayView View { get; set; }

        [Inject]
        public ShowFloatingNumberSignal ShowFloatingNumber { get; set; }

        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        [Inject]
        public TriggerFirstReplayActionSignal TriggerFirstReplayActionSignal { get; set; }

        /// <summary>
        /// Stays null until OnGetMapModelConfirm runs; OnCollect skips its floating number while it
        /// is null.
        /// </summary>
        private GetMapModelConfirmVO mapModelVo;
        
        /// <summary>
        /// Runs on Unity's Start callback, apart from the signal wiring done in OnRegister.
        /// </summary>
        private void Start()
        {
            TriggerFirstReplayActionSignal.Dispatch();
        }

        public override void OnRegister()
        {
            base.OnRegister();

            // Each listener added here has a matching removal in OnRemove; a new listener needs
            // both, or the signal keeps calling this mediator after removal.
            NavigationFinishedSignal.AddListener(OnStartGame);
            ModelInfoReadySignal.AddListener(OnModelInfoReady);
            GetMapModelConfirmSignal.AddListener(OnGetMapModelConfirm);
            BattleSyncConfirmSignal.AddListener(OnBattleSyncConfirm);
            RetreatFromBattleConfirmSignal.AddListener(OnRetreatFromBattleConfirm);
            GetSupportToolsInfoConfirmSignal.AddListener(OnGetSupportToolsInfoConfirm);

            CameraManager.Instance.InitTouchInput(InputManager);
            CameraManager.Instance.IsActionCameraOff = UserPrefsService.IsActionCameraOff;
            AnimationManager.Instance.Init(InputManager);
            // GameStateManager calls OnCommitActionsState back, which turns the state change into
            // CommitBattleActionSignal.
            GameStateManager.Instance.Init(InputManager, OnCommitActionsState);

            VisualEventManager.Instance.OnCollect += OnCollect;
            
            // Dispatched after the confirm listener was added, so a reply that arrives at once
            // still reaches OnGetSupportToolsInfoConfirm.
            SupportToolsInfoSignal.Dispatch();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            NavigationFinishedSignal.RemoveListener(OnStartGame);
            GetMapModelConfirmSignal.RemoveListener(OnGetMapModelConfirm);
            ModelInfoReadySignal.RemoveListener(OnModelInfoReady);
            BattleSyncConfirmSignal.RemoveListener(OnBattleSyncConfirm);
            RetreatFromBattleConfirmSignal.RemoveListener(OnRetreatFromBattleConfirm);
            GetSupportToolsInfoConfirmSignal.RemoveListener(OnGetSupportToolsInfoConfirm);

            // The singleton is checked for null before unsubscribing, since it may no longer exist
            // at teardown.
            if (VisualEventManager.Instance != null)
                VisualEventManager.Instance.OnCollect -= OnCollect;
        }

        private void OnBattleSyncConfirm(BattleSyncConfirmVo confirmVo, CommandStatusEnum responseStatus)
        {
            OpenBattleDetailDialogSignal.Dispatch(confirmVo);
        }

        private void OnCollect(ServerEntityKey unitId, ServerEntityKey collectibleId,
            GridIndex gridTile)
        {
            // Only the floating star depends on the map data; the star count and bonus below are
            // updated either way.
            if (mapModelVo != null)
            {
                IUnitView unitView = MapManager.Instance.GetMapObjectByModelId<IUnitView>(unitId);

                // Icon choice: a Pvp or PvpReplay battle gets the yellow star; otherwise
                // BattleDifficulty None gets white and any other difficulty red. Air units get 200
                // extra offset.
                ShowFloatingNumber.Dispatch(new FloatingNumberVO
                {
                    Type = FloatingNumberType.Positive,
                    Icon = mapModelVo.BattleType == BattleType.Pvp || mapModelVo.BattleType == BattleType.PvpReplay
                        ? FloatingNumberIcon.StarYellow
                        : mapModelVo.BattleDifficulty == BattleDifficulty.None
                            ? FloatingNumberIcon.StarWhite
                            : FloatingNumberIcon.StarRed,
                    Value = 1,
                    TargetPosition = unitView.Object.transform.position,
                    AdditionalOffset = unitView is AirUnitView ? 200 : 0
                });
            }
            
            // The count is raised before the lookup, so the bonus is for the new total: with 2
            // stars seeded from the map confirm, this collect asks GetRewardBonus(3).
            View.NumberOfCollectedStars++;
            int bonus = View.Map.GetRewardBonus(View.NumberOfCollectedStars);
            // Only a positive bonus raises the alert, with the amount put in for {AMOUNT}.
            if (bonus > 0)
            {
                ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.PositiveAlert, "alert_notification_intelCollected", new Hashtable {{"{AMOUNT}", bonus}}));
            }
        }

        private void OnCommitActionsState()
        {
            CommitBattleActionSignal.Dispatch();
        }

        private void OnGetMapModelConfirm(GetMapModelConfirmVO vo)
        {
            mapModelVo = vo;
            View.Init(vo.Map);
            // Seeds the count from the confirmed model so OnCollect continues from the stars
            // already collected.
            View.NumberOfCollectedStars = vo.NumberOfStarsCollected;
        }

        private void OnGetSupportToolsInfoConfirm(SupportToolsInfoVO vo)
        {
            SupportToolsManager.Instance.Init(vo);
        }

        private void OnModelInfoReady()
        {
            // First step of the chain: model ready, then map request, then OnGetMapModelConfirm.
            GetMapModelSignal.Dispatch();
        }

        private void OnRetreatFromBattleConfirm(bool canRetreat)
        {
            // A false reply does nothing; the battle goes on.
            if (canRetreat)
            {
                GameStateManager.Instance.Retreat();
            }
        }

        private void OnStartGame()
        {
            // An ElementId of -1 means no unit. The last selected unit comes first, then the
            // view's initial one, and failing both the camera goes to the map's spawn focus point.
            if (MapManager.Instance.LastSelectedUnitId.ElementId != -1)
            {
                SelectUnit(MapManager.Instance.LastSelectedUnitId);
            }
            else if (View.InitialSelectedUnitId.ElementId != -1)
            {
                SelectUnit(View.InitialSelectedUnitId);
            }
            else
            {
                CameraManager.Instance.SetCombatCameraTargetPoint(MapManager.Instance.MapView.SpawnFocusPoint);
            }
        }

        private void SelectUnit(ServerEntityKey unitId)
        {
            // The visual event fires before the selection signal and the camera move.
            VisualEventManager.Instance.OnWillSelectUnit(unitId);
            UnitSelectedSignal.Dispatch(unitId);
            CameraManager.Instance.SetCombatCameraAt(unitId);
        }
    }
}
