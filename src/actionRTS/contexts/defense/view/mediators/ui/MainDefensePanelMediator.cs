/*
 * Drives the main defense panel: it keeps the requirement item views current and guards exit, save
 * and store-all behind confirmation dialogs. Four command-confirmation signals update the
 * requirement views on success, View.SetCallbacks wires the panel's five buttons to handlers here,
 * and DefenseStateManager's StateChanged event picks which buttons are visible. Leaving loads the
 * BaseManagement scene; if the layout is dirty, the player confirms first and the saved layout is
 * restored before the scene loads. When requirements are not fulfilled, the save button offers an
 * auto layout instead of saving.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.defense.view.enums;
using com.elroria.actionRTS.contexts.defense.view.managers;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.defense.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.defense.view.signals.logic;
using com.elroria.actionRTS.contexts.defense.view.signals.network;
using com.elroria.actionRTS.contexts.defense.view.views.ui;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.view.mediators;
using UnityEngine;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.defense;

namespace com.elroria.actionRTS.contexts.defense.view.mediators.ui
{
    public class MainDefensePanelMediator : PanelMediator<MainDefensePanelView, MainDefensePanelPropertiesVO>
    {
        /// <summary>
        /// Loads the base management scene when the player leaves the defense panel.
        /// </summary>
        [Inject]
        public LoadSceneSignal LoadSceneSignal { get; set; }

        [Inject]
        public OpenConfirmationDialogSignal OpenConfirmationDialogSignal { get; set; }

        /// <summary>
        /// Confirmation signals refresh the requirement views; the request signals below are
        /// dispatched from dialog buttons.
        /// </summary>
        [Inject]
        public PerformAutoLayoutConfirmSignal PerformAutoLayoutConfirmSignal { get; set; }

        [Inject]
        public PerformAutoLayoutSignal PerformAutoLayoutSignal { get; set; }

        [Inject]
        public PlaceItemConfirmSignal PlaceItemConfirmSignal { get; set; }

        [Inject]
        public RemoveAllItemsConfirmSignal RemoveAllItemsConfirmSignal { get; set; }

        [Inject]
        public RemoveAllItemsSignal RemoveAllItemsSignal { get; set; }

        [Inject]
        public RemoveItemConfirmSignal RemoveItemConfirmSignal { get; set; }

        [Inject]
        public RestoreSavedLayoutSignal RestoreSavedLayoutSignal { get; set; }

        [Inject]
        public SaveCurrentLayoutSignal SaveCurrentLayoutSignal { get; set; }

        protected override void OnPanelRegister()
        {
            PlaceItemConfirmSignal.AddListener(OnPlaceItemConfirm);
            RemoveItemConfirmSignal.AddListener(OnRemoveItemConfirm);
            RemoveAllItemsConfirmSignal.AddListener(OnRemoveAllItemsConfirm);
            PerformAutoLayoutConfirmSignal.AddListener(OnPerformAutoLayoutConfirm);

            // The callbacks are positional, so their order (exit, save, store all, ranges, cancel)
            // must match the parameter order of View.SetCallbacks.
            View.SetCallbacks(OnExit, OnSave, OnStoreAll, OnRanges, OnCancel);

            // This subscription is taken off in OnPanelRemove, which checks that the singleton
            // still exists first.
            DefenseStateManager.Instance.StateChanged += OnStateChanged;
        }

        protected override void OnPanelRemove()
        {
            PlaceItemConfirmSignal.RemoveListener(OnPlaceItemConfirm);
            RemoveItemConfirmSignal.RemoveListener(OnRemoveItemConfirm);
            RemoveAllItemsConfirmSignal.RemoveListener(OnRemoveAllItemsConfirm);
            PerformAutoLayoutConfirmSignal.RemoveListener(OnPerformAutoLayoutConfirm);

            // The guard skips unsubscribing once the manager instance is gone, so removal does not
            // throw a NullReferenceException.
            if (DefenseStateManager.Instance != null)
            {
                DefenseStateManager.Instance.StateChanged -= OnStateChanged;
            }
        }

        protected override void OnPropertiesUpdate(MainDefensePanelPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        private void Exit()
        {
            // The scene is loaded with an empty parameter dictionary.
            LoadSceneSignal.Dispatch(SceneEnum.BaseManagement, new Dictionary<string, object>(), false);
        }

        private void OnCancel()
        {
            // Cancel hands the reset to the manager; the visible buttons then change only through
            // OnStateChanged.
            DefenseStateManager.Instance.ResetState();
        }

        private void OnExit()
        {
            // A clean layout leaves at once; a dirty one needs the player's confirmation first.
            if (DefenseStateManager.Instance.IsCurrentLayoutDirty)
            {
                OpenConfirmationDialogVO openConfirmationVo = new OpenConfirmationDialogVO { Title = "defenseManagement_confirm_exit_header" };
                openConfirmationVo.AddDescription("defenseManagement_confirm_exit_text");
                openConfirmationVo.AddButton("generic_button_no", true);
                // Only the yes button carries an action, so choosing no just closes the dialog and
                // keeps the player on the panel.
                openConfirmationVo.AddButton("generic_button_yes", false, () =>
                {
                    // The saved layout is restored before the scene load, so unsaved placement
                    // changes are discarded rather than carried away.
                    RestoreSavedLayoutSignal.Dispatch();
                    Exit();
                });

                OpenConfirmationDialogSignal.Dispatch(openConfirmationVo);
            }
            else
            {
                Exit();
            }
        }

        private void OnPerformAutoLayoutConfirm(PerformAutoLayoutConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // Auto layout can change several requirements at once, so each reported change
                // adds or updates its own requirement view.
                for (int i = 0; i < vo.RequirementChanges.Count; i++)
                {
                    IDefenseRequirementItemModel changedRequirement = vo.RequirementChanges[i];
                    View.AddOrUpdateRequirementItemView(changedRequirement);
                }
            }
        }

        private void OnPlaceItemConfirm(PlaceItemConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // A single placement changes exactly one requirement, which the VO carries as one
                // RequirementChange.
                View.AddOrUpdateRequirementItemView(vo.RequirementChange);
            }
        }

        private void OnRanges()
        {
        }

        private void OnRemoveAllItemsConfirm(RemoveAllItemsConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // Store-all reports every changed requirement, handled the same way as auto layout
                // results.
                for (int i = 0; i < vo.RequirementChanges.Count; i++)
                {
                    IDefenseRequirementItemModel changedRequirement = vo.RequirementChanges[i];
                    View.AddOrUpdateRequirementItemView(changedRequirement);
                }
            }
        }

        private void OnRemoveItemConfirm(RemoveItemConfirmVO vo)
        {
            if (vo.Status == CommandStatusEnum.Success)
            {
                // Removing one item changes one requirement, mirroring OnPlaceItemConfirm.
                View.AddOrUpdateRequirementItemView(vo.RequirementChange);
            }
        }

        private void OnSave()
        {
            // Fulfilled requirements lead to a plain save confirmation; otherwise the dialog
            // offers auto layout and does not save.
            if (View.IsRequirementsFulfilled)
            {
                OpenConfirmationDialogVO openConfirmationVo = new OpenConfirmationDialogVO { Title = "defenseManagement_confirm_save_header" };
                openConfirmationVo.AddDescription("defenseManagement_confirm_save_text");
                openConfirmationVo.AddButton("generic_button_no", true);
                openConfirmationVo.AddButton("generic_button_yes", false, () =>
                {
                    SaveCurrentLayoutSignal.Dispatch();
                });
                OpenConfirmationDialogSignal.Dispatch(openConfirmationVo);
            }
            else
            {
                OpenConfirmationDialogVO openConfirmationVo = new OpenConfirmationDialogVO { Title = "defenseManagement_confirm_autoPlace_header" };
                openConfirmationVo.AddDescription("defenseManagement_confirm_autoPlace_text");
                openConfirmationVo.AddButton("generic_button_cancel", true);
                // Although this button uses the save label, it dispatches PerformAutoLayoutSignal,
                // and the layout itself is not saved here.
                openConfirmationVo.AddButton("defenseManagement_navigation_save_button", false, () =>
                {
                    PerformAutoLayoutSignal.Dispatch();
                });
                OpenConfirmationDialogSignal.Dispatch(openConfirmationVo);
            }
        }

        private void OnStateChanged(DefenseState defenseState)
        {
            // Default shows everything but cancel, Placing shows requirements and cancel, Moving
            // shows only cancel; ContextMenu and any other state leave the buttons as they are.
            switch (defenseState)
            {
                case DefenseState.Default:
                    View.ShowEverythingButCancelButton();
                    break;
                case DefenseState.Placing:
                    View.ShowRequirementsAndCancelButton();
                    break;
                case DefenseState.Moving:
                    View.ShowOnlyCancelButton();
                    break;
            }
        }

        private void OnStoreAll()
        {
            // Store-all asks for confirmation every time, whether or not the layout is dirty; only
            // yes dispatches RemoveAllItemsSignal.
            OpenConfirmationDialogVO openConfirmationVo = new OpenConfirmationDialogVO { Title = "defenseManagement_confirm_storeAll_header" };
            openConfirmationVo.AddDescription("defenseManagement_confirm_storeAll_text");
            openConfirmationVo.AddButton("generic_button_no", true);
            openConfirmationVo.AddButton("generic_button_yes", false, () =>
            {
                RemoveAllItemsSignal.Dispatch();
            });
            OpenConfirmationDialogSignal.Dispatch(openConfirmationVo);
        }
    }
}
