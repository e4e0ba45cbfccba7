/*
 * Mediates the dialog in which the player picks a building for a slot. Choosing a building closes
 * this dialog and sends a signal requesting the construction confirmation dialog for that slot and
 * building level. Back and cancel only close the dialog, and property updates go straight to the
 * view.
 */
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.ui;
using com.elroria.actionRTS.ui.view.mediators;
using UnityEngine;
using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui
{
    public class BuildingSelectionDialogMediator : DialogMediator<BuildingSelectionDialogView, BuildingSelectionDialogPropertiesVO>
    {
        [Inject]
        public OpenConstructionConfirmationDialogSignal OpenConstructionConfirmationDialogSignal { get; set; }

        protected override void OnDialogRegister()
        {
            // The view is handed four callbacks in order: back, help, cancel and building choice.
            View.SetCallbacks(OnBack, OnHelp, OnCancel, OnBuilding);
        }

        protected override void OnDialogRemove()
        {
        }

        protected override void OnPropertiesUpdate(BuildingSelectionDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties);
        }

        private void OnBack()
        {
            Close();
        }

        private void OnHelp()
        {
        }

        private void OnCancel()
        {
            Close();
        }

        /// <summary>
        /// The slot id comes from PreviousScreenProperties rather than from the view, and IsUpgrade
        /// is fixed to false, so this path always asks for new construction.
        /// </summary>
        private void OnBuilding(int buildingLevelId)
        {
            Close();

            OpenConstructionConfirmationDialogSignal.Dispatch(new OpenConstructionConfirmationDialogSignalVO
            {
                SlotId = PreviousScreenProperties.SlotId,
                BuildingLevelId = buildingLevelId,
                IsUpgrade = false
            });
        }
    }
}
