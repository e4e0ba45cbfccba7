/*
 * Drives the in-battle unit panel. It builds one button per player unit, showing the combat and
 * booster consumables each unit has equipped. It keeps the button highlight, the shot count and
 * the cancel-actions button in step with confirm signals and VisualEventManager events. Most
 * events only show or hide the cancel button and clear highlights. Button taps go the other way:
 * they either select a unit already on the map or start a spawn. A properties update or a
 * confirmed spawn dispatches UpdateUnitPanelSignal, and each UpdateUnitPanelConfirmSignal received
 * rebuilds the buttons and restores or picks a selection.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui
{
    using System.Collections.Generic;
    using com.elroria.assetbundle.assetprovider;
    using com.elroria.actionRTS.audio;
    using com.elroria.actionRTS.audio.enums;
    using com.elroria.actionRTS.commons.ui.signals;
    using com.elroria.actionRTS.commons.ui.signals.vo;
    using com.elroria.actionRTS.commons.ui.utils.enums;
    using com.elroria.actionRTS.configurations;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals;
    using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
    using com.elroria.actionRTS.contexts.gameplay.model.actions;
    using com.elroria.actionRTS.contexts.gameplay.model.map;
    using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
    using com.elroria.actionRTS.contexts.gameplay.view.events.vo;
    using com.elroria.actionRTS.contexts.gameplay.view.managers;
    using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
    using com.elroria.actionRTS.contexts.gameplay.view.signals;
    using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
    using com.elroria.actionRTS.contexts.gameplay.view.views.map;
    using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.controller.utils;
    using com.elroria.actionRTS.contexts.main.model;
    using com.elroria.actionRTS.localization.vos;
    using com.elroria.actionRTS.teachings.enums;
    using com.elroria.actionRTS.teachings.signals;
    using com.elroria.actionRTS.ui.view.mediators;
    using UnityEngine;

    public class UnitPanelMediator : PanelMediator<UnitPanelView, UnitPanelPropertiesVO>
    {
        /// <summary>
        /// The prefix and suffix wrap a consumable's Name to form its description text id, so a
        /// Name of shield gives consumable_shield_description.
        /// </summary>
        private static readonly string ConsumableDescriptionPrefix = "consumable_";
        private static readonly string ConsumableDescriptionSuffix = "_description";

        [Inject]
        public UnitSelectedSignal UnitSelectedSignal { get; set; }

        [Inject]
        public UnitSelectedConfirmSignal UnitSelectedConfirmSignal { get; set; }

        [Inject]
        public MoveUnitConfirmSignal MoveUnitConfirmSignal { get; set; }

        [Inject]
        public AttackEnemyTargetConfirmSignal AttackEnemyTargetConfirmSignal { get; set; }

        [Inject]
        public ShowEnemyInfoConfirmSignal ShowEnemyInfoConfirmSignal { get; set; }

        [Inject]
        public CreateTargetConfirmSignal CreateTargetConfirmSignal { get; set; }

        [Inject]
        public SelectEnemyTargetConfirmSignal SelectEnemyTargetConfirmSignal { get; set; }

        [Inject]
        public CancelMoveUnitSignal CancelMoveUnitSignal { get; set; }

        [Inject]
        public CommitBattleActionConfirmSignal CommitBattleActionConfirmSignal { get; set; }

        [Inject]
        public SpawnUnitConfirmSignal SpawnUnitConfirmSignal { get; set; }

        [Inject]
        public UpdateUnitPanelSignal UpdateUnitPanelSignal { get; set; }

        [Inject]
        public UpdateUnitPanelConfirmSignal UpdateUnitPanelConfirmSignal { get; set; }

        [Inject]
        public TeachingGameEventSignal TeachingGameEventSignal { get; set; }

        [Inject]
        public ShowTextAlertSignal ShowTextAlertSignal { get; set; }
        
        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        /// <summary>
        /// Set by the asset provider callback requested in Awake and null until that callback runs;
        /// GetBuffersForUnit then leaves both icons null rather than failing.
        /// </summary>
        private IconsConfiguration iconsConfiguration;

        /// <summary>
        /// Adds every signal listener and VisualEventManager handler this mediator reacts to.
        /// OnPanelRemove removes exactly the same set, so any handler added here needs a matching
        /// removal there or it stays attached.
        /// </summary>
        protected override void OnPanelRegister()
        {
            UnitSelectedConfirmSignal.AddListener(OnUnitSelectedConfirm);
            // Move and attack confirmations share one handler because both clear the highlights
            // and offer the cancel button.
            MoveUnitConfirmSignal.AddListener(OnMoveUnitOrAttackEnemyTargetConfirm);
            AttackEnemyTargetConfirmSignal.AddListener(OnMoveUnitOrAttackEnemyTargetConfirm);
            ShowEnemyInfoConfirmSignal.AddListener(OnShowEnemyInfoConfirm);
            CreateTargetConfirmSignal.AddListener(OnCreateTargetConfirm);
            SelectEnemyTargetConfirmSignal.AddListener(OnSelectEnemyTargetConfirm);
            CommitBattleActionConfirmSignal.AddListener(OnCommitBattleActionConfirm);
            SpawnUnitConfirmSignal.AddListener(OnSpawnUnitConfirmSignal);
            UpdateUnitPanelConfirmSignal.AddListener(OnUpdateUnitPanelConfirm);

            // These events are subscribed here and unsubscribed in OnPanelRemove, as are the spawn
            // and panel-update signals.
            VisualEventManager.Instance.OnWillSelectUnit += OnWillSelectUnit;
            VisualEventManager.Instance.OnWillCreateTarget += OnWillCreateTarget;
            VisualEventManager.Instance.OnWillSelectEnemyTarget += OnWillSelectEnemyTarget;
            VisualEventManager.Instance.OnWillShowEnemyInfo += OnWillShowEnemyInfo;
            VisualEventManager.Instance.OnWillCancelActions += OnWillCancelActions;
            VisualEventManager.Instance.OnWillSpawnUnit += OnWillSpawnUnit;
            VisualEventManager.Instance.OnWillSelectSupportTool += OnWillSelectSupportTool;
            VisualEventManager.Instance.OnEnemyDamage += OnEnemyDamage;
            VisualEventManager.Instance.OnUnitDestroyed += OnUnitDestroyed;
            VisualEventManager.Instance.OnUnitDamage += OnUnitDamage;
            VisualEventManager.Instance.OnPlayerActionChangedToNotCancellableState += OnPlayerActionChangedToNotCancellableState;

            // Hands OnCancelActions to the view; this is the only place in the class that
            // references it, so cancelling runs only through the view.
            View.Init(OnCancelActions);
        }

        protected override void OnPanelRemove()
        {
            UnitSelectedConfirmSignal.RemoveListener(OnUnitSelectedConfirm);
            MoveUnitConfirmSignal.RemoveListener(OnMoveUnitOrAttackEnemyTargetConfirm);
            AttackEnemyTargetConfirmSignal.RemoveListener(OnMoveUnitOrAttackEnemyTargetConfirm);
            ShowEnemyInfoConfirmSignal.RemoveListener(OnShowEnemyInfoConfirm);
            CreateTargetConfirmSignal.RemoveListener(OnCreateTargetConfirm);
            SelectEnemyTargetConfirmSignal.RemoveListener(OnSelectEnemyTargetConfirm);
            CommitBattleActionConfirmSignal.RemoveListener(OnCommitBattleActionConfirm);
            SpawnUnitConfirmSignal.RemoveListener(OnSpawnUnitConfirmSignal);
            UpdateUnitPanelConfirmSignal.RemoveListener(OnUpdateUnitPanelConfirm);

            VisualEventManager.Instance.OnWillSelectUnit -= OnWillSelectUnit;
            VisualEventManager.Instance.OnWillCreateTarget -= OnWillCreateTarget;
            VisualEventManager.Instance.OnWillSelectEnemyTarget -= OnWillSelectEnemyTarget;
            VisualEventManager.Instance.OnWillShowEnemyInfo -= OnWillShowEnemyInfo;
            VisualEventManager.Instance.OnWillCancelActions -= OnWillCancelActions;
            VisualEventManager.Instance.OnWillSpawnUnit -= OnWillSpawnUnit;
            VisualEventManager.Instance.OnWillSelectSupportTool -= OnWillSelectSupportTool;
            VisualEventManager.Instance.OnEnemyDamage -= OnEnemyDamage;
            VisualEventManager.Instance.OnUnitDestroyed -= OnUnitDestroyed;
            VisualEventManager.Instance.OnUnitDamage -= OnUnitDamage;
            VisualEventManager.Instance.OnPlayerActionChangedToNotCancellableState -= OnPlayerActionChangedToNotCancellableState;
        }

        /// <summary>
        /// Requests the IconsConfiguration asset; the delegate stores it whenever the provider
        /// delivers it, and buttons built before then get no icons.
        /// </summary>
        protected void Awake()
        {
            AssetProvider.Instance.GetAsset("IconsConfiguration", delegate (IconsConfiguration config)
            {
                iconsConfiguration = config;
            });
        }
        
        /// <summary>
        /// Pushes the new properties to the view, then asks for a unit refresh through
        /// UpdateUnitPanelSignal; the buttons themselves are rebuilt only when
        /// UpdateUnitPanelConfirmSignal arrives.
        /// </summary>
        protected override void OnPropertiesUpdate(UnitPanelPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
            UpdateUnitPanelSignal.Dispatch();
        }

        /// <summary>
        /// Rebuilds the button list from scratch; clearing first keeps the same units from getting
        /// a second button when they arrive again.
        /// </summary>
        private void CreateUnitButtons(IList<IUnitModel> units, bool spawnLimitReached)
        {
            View.Clear();
            for (int i = 0; i < units.Count; i++)
            {
                IUnitModel unit = units[i];
                View.AddButton(unit, OnButtonClick, GetBuffersForUnit(unit), spawnLimitReached);
            }
            // Scrolling is enabled only for more than three units, so four units scroll and three
            // do not.
            View.EnableScroll(units.Count > 3);

            var mapManager = MapManager.Instance;
            var selectedUnit = mapManager.CurrentSelectedUnit;
            // Re-applies the map's current selection, because the buttons were just recreated
            // without any highlight state.
            if (selectedUnit != null)
            {
                View.HighlightButton(selectedUnit.ModelUniqueId);
            }
        }

        /// <summary>
        /// Builds the consumable texts and icons for one unit's button. If a slot is null, or its
        /// ConsumableId has no item in static data, its two text VOs stay empty and its icon stays
        /// null. All four text VOs are always created, so the view never receives null text.
        /// </summary>
        private UnitBufferVo GetBuffersForUnit(IBattleEntity unit)
        {
            var combatDescVo = new TextLocalizeVO();
            var combatAmountVo = new TextLocalizeVO();
            var boosterDescVo = new TextLocalizeVO();
            var boosterAmountVo = new TextLocalizeVO();
            Sprite combatIcon = null;
            Sprite boosterIcon = null;

            if (unit.CombatSlot != null)
            {
                var consumableItem = StaticDataService.GetConsumableItem(unit.CombatSlot.ConsumableId);
                if (consumableItem != null)
                {
                    combatDescVo.TextId = ConsumableDescriptionPrefix + consumableItem.Name + ConsumableDescriptionSuffix;

                    combatAmountVo.TextId = "consumables_equipped_amountRemaining";
                    // The amount text fills its {AMOUNT} placeholder with the slot's Amount,
                    // formatted by Localize.Number.
                    combatAmountVo.Replacements = new System.Collections.Hashtable {{"{AMOUNT}", Core.Localization.Localize.Number(unit.CombatSlot.Amount, 0)}};

                    if (iconsConfiguration != null)
                    {
                        combatIcon = iconsConfiguration.GetSmallSpriteForConsumable(unit.CombatSlot.ConsumableId);
                    }
                }
            }

            // Same steps as for the combat slot, applied to the booster slot.
            if (unit.BoosterSlot != null)
            {
                var consumableItem = StaticDataService.GetConsumableItem(unit.BoosterSlot.ConsumableId);
                if (consumableItem != null)
                {
                    boosterDescVo.TextId = ConsumableDescriptionPrefix + consumableItem.Name + ConsumableDescriptionSuffix;

                    boosterAmountVo.TextId = "consumables_equipped_amountRemaining";
                    boosterAmountVo.Replacements = new System.Collections.Hashtable { { "{AMOUNT}", Core.Localization.Localize.Number(unit.BoosterSlot.Amount, 0) } };

                    if (iconsConfiguration != null)
                    {
                        boosterIcon = iconsConfiguration.GetSmallSpriteForConsumable(unit.BoosterSlot.ConsumableId);
                    }
                }
            }

            return new UnitBufferVo()
            {
                CombatSlotDescription = combatDescVo, CombatSlotAmount = combatAmountVo, BoosterSlotDescription = boosterDescVo, BoosterSlotAmount = boosterAmountVo, CombatItemIcon = combatIcon, BoosterItemIcon = boosterIcon
            };
        }

        /// <summary>
        /// Highlights the confirmed unit's button and shows its remaining shots against its
        /// maximum.
        /// </summary>
        private void OnUnitSelectedConfirm(IUnitModel model, List<IWeapon> weaponsList)
        {
            View.HighlightButton(model.ModelUniqueId);
            View.ShowShotCount(model.RemainingShots, model.MaxShots);
        }

        private void OnMoveUnitOrAttackEnemyTargetConfirm(List<LogicActionModel> actions)
        {
            View.UnhighlightButtons();
            // After a confirmed move or attack, no unit button stays highlighted and the cancel
            // button is offered.
            View.ShowCancelActionsButton();
        }

        /// <summary>
        /// Rebuilds the buttons. If the current selection is still listed and alive, it is kept;
        /// only otherwise is a replacement chosen and its button pressed.
        /// </summary>
        private void OnUpdateUnitPanelConfirm(UpdateUnitPanelConfirmVO vo)
        {
            CreateUnitButtons(vo.Units, vo.SpawnLimitReached);

            var currentSelectedUnit = MapManager.Instance.CurrentSelectedUnit;
            if (currentSelectedUnit != null)
            {
                for (int i = 0; i < vo.Units.Count; i++)
                {
                    if (vo.Units[i].ModelUniqueId == currentSelectedUnit.ModelUniqueId && !vo.Units[i].IsDead)
                    {
                        // Returning here skips the fallback, so a living selected unit is not
                        // pressed again.
                        return;
                    }
                }
            }

            //determine if a unit should be highlighted. If the currently selected unit is dead try to find another unit to select
            IUnitModel selectedUnit = null;
            // The first spawned unit in list order wins and ends the search; until one is found,
            // the first unit that is not dead is held as a candidate. For example, with [A dead, B
            // alive and unspawned, C spawned], B is held first, then C replaces it and the loop
            // breaks. A spawned unit is taken without checking IsDead.
            for (int i = 0; i < vo.Units.Count; i++)
            {
                if (vo.Units[i].IsSpawned)
                {
                    selectedUnit = vo.Units[i];
                    break;
                }
                if (selectedUnit == null && !vo.Units[i].IsDead)
                {
                    selectedUnit = vo.Units[i];
                } 
            }
            if (selectedUnit != null)
            {
                // The button is looked up by the ElementId of the unit key, and nothing is pressed
                // if no button matches.
                var selectedButton = View.GetButton(selectedUnit.ModelUniqueId.ElementId);
                if (selectedButton != null)
                {
                    selectedButton.PressButton();
                }
            }
        }

        private void OnShowEnemyInfoConfirm(WeaponShadowingVO weaponShadowingVo)
        {
            View.ShowCancelActionsButton();
        }

        private void OnCreateTargetConfirm(CreateTargetConfirmVO vo)
        {
            // The cancel button appears only when target creation succeeded; any other status
            // leaves it as it was.
            if (vo.Status == CommandStatusEnum.Success)
            {
                View.ShowCancelActionsButton();
            }
        }

        private void OnSelectEnemyTargetConfirm(SelectEnemyTargetConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                View.ShowCancelActionsButton();
            }
        }
        
        /// <summary>
        /// Refreshes a button only for updated entities that are IUnitModel; any other battle
        /// entity in the list is skipped.
        /// </summary>
        public void OnCommitBattleActionConfirm(CommitBattleActionConfirmVO confirmVO)
        {
            for (int i = 0; i < confirmVO.UpdatedEntities.Count; i++)
            {
                var updatedEntity = confirmVO.UpdatedEntities[i];
                var unit = updatedEntity as IUnitModel;
                if (unit != null)
                {
                    View.UpdateButton(unit);
                }
            }
        }

        /// <summary>
        /// Handles a unit button tap and ignores it outside PlayerTurn. The checks run in order. A
        /// unit that already has a map object is selected. Otherwise, a unit that cannot spawn
        /// shows the spawn-limit warning, a dead unit does nothing, and any other unit starts a
        /// spawn with its fuel flag and fuel cost.
        /// </summary>
        private void OnButtonClick(UnitButtonView unitBtnView)
        {
            if (GameStateManager.Instance.CurrentGameState != GameStateManager.GameState.PlayerTurn)
                return;

            AudioManager.Instance.Play(AudioClipEnum.SFX_GUI_GeneralTapUnitSelect);

            CameraManager.Instance.HasCameraActions = true;
            var unitView = MapManager.Instance.GetMapObjectByModelId<IUnitView>(unitBtnView.ModelUniqueId);
            if (unitView != null)
            {
                // Tapping the unit that was last selected also moves the combat camera to it.
                if (MapManager.Instance.LastSelectedUnitId == unitBtnView.ModelUniqueId)
                    CameraManager.Instance.SetCombatCameraAt(unitBtnView.ModelUniqueId);

                // Raising OnWillSelectUnit also runs this mediator's own OnWillSelectUnit, which
                // clears highlights and hides the cancel button before UnitSelectedSignal is
                // dispatched.
                VisualEventManager.Instance.OnWillSelectUnit(unitBtnView.ModelUniqueId);
                UnitSelectedSignal.Dispatch(unitBtnView.ModelUniqueId);
                return;
            }

            if (unitBtnView.IsNotSpawnable())
            {
                ShowTextAlertSignal.Dispatch(new ShowTextAlertVO(TextAlertTypeEnum.Warn, "alert_combat_unitSpawnLimitReached"));
                return;
            }

            if (unitBtnView.IsDead())
            {
                return;
            }

            VisualEventManager.Instance.OnWillSpawnUnit(unitBtnView.ModelUniqueId, unitBtnView.CanSpawnForFuel, unitBtnView.SpawnCostInFuel);
            // Highlights the button of the unit being spawned.
            View.HighlightButton(unitBtnView.ModelUniqueId);
        }

        /// <summary>
        /// First raises OnWillCancelActions, whose handler here hides the cancel button, and then
        /// tries to cancel unit move animations. CancelMoveUnitSignal is sent only if that attempt
        /// succeeds, carrying the last selected unit and the GridIndex returned through the out
        /// parameter.
        /// </summary>
        private void OnCancelActions()
        {
            VisualEventManager.Instance.OnWillCancelActions();

            GridIndex lastStartToken;
            if (AnimationManager.Instance.TryCancelUnitMoveAnimations(out lastStartToken, CameraManager.Instance.IsActionCameraOff))
            {
                CancelMoveUnitSignal.Dispatch(MapManager.Instance.LastSelectedUnitId, lastStartToken);
            }
        }

        /// <summary>
        /// Reports the spawn to the teaching system and requests a panel refresh, so the buttons
        /// reflect the spawned unit.
        /// </summary>
        private void OnSpawnUnitConfirmSignal(SpawnUnitConfirmVO spawnConfirm)
        {
            TeachingGameEventSignal.Dispatch(TeachingGameEvent.SpawnedUnit);
            UpdateUnitPanelSignal.Dispatch();
        }
        
        /// <summary>
        /// Each of these "will" handlers hides the cancel button as a new action begins; the
        /// handlers for unit selection, enemy info and support tools also clear the button
        /// highlights.
        /// </summary>
        private void OnWillSelectUnit(ServerEntityKey unitId)
        {
            View.UnhighlightButtons();
            View.HideCancelActionsButton();
        }

        private void OnWillCreateTarget()
        {
            View.HideCancelActionsButton();
        }

        private void OnWillSelectEnemyTarget()
        {
            View.HideCancelActionsButton();
        }

        private void OnWillShowEnemyInfo(IEnemyWeaponView enemyWeaponView)
        {
            View.UnhighlightButtons();
            View.HideCancelActionsButton();
        }

        private void OnWillCancelActions()
        {
            View.HideCancelActionsButton();
        }

        private void OnWillSpawnUnit(ServerEntityKey unitId, bool spawnForFuel, long spawnCostInFuel)
        {
            View.HideCancelActionsButton();
        }

        private void OnWillSelectSupportTool(int supportToolId)
        {
            View.UnhighlightButtons();
            View.HideCancelActionsButton();
        }

        /// <summary>
        /// Besides removing the destroyed unit's button, clears every highlight and hides the shot
        /// count.
        /// </summary>
        private void OnUnitDestroyed(ServerEntityKey unitId, GridIndex tile)
        {
            View.RemoveButton(unitId);
            View.UnhighlightButtons();
            View.HideShootCount();
        }

        /// <summary>
        /// The button may be missing, for example after OnUnitDestroyed removed it, so damage is
        /// applied only when a button is found.
        /// </summary>
        private void OnUnitDamage(DamageEventVO eventVO)
        {
            var unitBtnView = View.GetUnitButton(eventVO.TargetId);
            if (unitBtnView != null)
            {
                unitBtnView.UnitDamage(eventVO.Damage);
            }
        }

        /// <summary>
        /// Every enemy damage event reduces the shot count shown on the panel, whatever its damage
        /// amount.
        /// </summary>
        private void OnEnemyDamage(DamageEventVO eventVO)
        {
            View.ReduceShotCount();
        }
        
        private void OnPlayerActionChangedToNotCancellableState()
        {
            View.HideCancelActionsButton();
        }
    }
}
