/*
 * Runs the saga map stage dialog. The view's close and cancel buttons both close it, and OK starts
 * a battle for the stage ID in PreviousScreenProperties with the chosen difficulty. A successful
 * start-battle confirmation closes the dialog, and any other result opens a foreground yes/no
 * confirmation whose yes button opens army management. Property updates go to the view together
 * with a callback that opens unit management for a clicked unit, and restoring the dialog asks for
 * its unit info to be refreshed.
 */
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.actionRTS.ui.controller.signals;
using com.elroria.actionRTS.contexts.sagamap.view.views.ui;
using com.elroria.actionRTS.contexts.sagamap.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.sagamap.view.signals;
using com.elroria.actionRTS.contexts.sagamap.controller.signals;
using com.elroria.actionRTS.contexts.sagamap.enums;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.commons.ui.vos;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.sagamap.view.mediators.ui
{
    public class SagaMapStageDialogMediator : DialogMediator<SagaMapStageDialogView, SagaMapStageDialogPropertiesVO>
    {
        [Inject]
        public CheckFirstSoloMissionSignal CheckFirstSoloMissionSignal { get; set; }
 
        [Inject]    
        public StartBattleSignal StartBattleSignal { get; set; }

        [Inject]
        public StartBattleConfirmSignal StartBattleConfirmSignal { get; set; }

        [Inject]
        public OpenArmyManagementDialogSignal OpenArmyManagementDialogSignal { get; set; }

        [Inject]
        public OpenUnitManagementDialogSignal OpenUnitManagementDialogSignal { get; set; }

        [Inject]
        public UpdateUnitInfoForDialogSignal UpdateUnitInfoForDialogSignal { get; set; }

        protected override void OnDialogRegister()
        {
            // View callbacks and the confirm listener are in place before
            // CheckFirstSoloMissionSignal is dispatched.
            View.SetCallbacks(OnClose, OnCancel, OnOk);
            StartBattleConfirmSignal.AddListener(OnStartBattleConfirm);
            CheckFirstSoloMissionSignal.Dispatch();
        }

        protected override void OnDialogRemove()
        {
            StartBattleConfirmSignal.RemoveListener(OnStartBattleConfirm);
        }

        protected override void OnDialogRestored()
        {
            // Sent each time the dialog comes back to the front, for example after the unit or
            // army management dialog it can open.
            UpdateUnitInfoForDialogSignal.Dispatch();
        }
          
        protected override void OnPropertiesUpdate(SagaMapStageDialogPropertiesVO newScreenProperties)
        {
            View.SetProperties(newScreenProperties, OnUnitInfoClicked);
        }

        private void OnClose()
        {
            Close();
        }

        private void OnCancel()
        {
            Close();
        }

        private void OnOk(BattleDifficulty battleDifficulty)
        {
            // The stage ID is read from PreviousScreenProperties, and the difficulty comes from
            // the view's OK callback.
            StartBattleSignal.Dispatch(PreviousScreenProperties.ID, battleDifficulty);
        }

        private void OnUnitInfoClicked(int unitEntityId)
        {
            OpenUnitManagementDialogSignal.Dispatch(unitEntityId);
        }

        private void OnStartBattleConfirm(StartBattleResult result)
        {
            // Success is the only result that closes the dialog; every other StartBattleResult
            // value shows the no-available-units confirmation on top of it and leaves the stage
            // dialog open.
            switch (result)
            {
                case StartBattleResult.Success:
                    Close();
                    break;
                default:
                    ConfirmationButtonVO buttonClose = new ConfirmationButtonVO("generic_button_no", true, null);
                    // Only the yes button carries a callback; the no button passes null.
                    ConfirmationButtonVO buttonOk = new ConfirmationButtonVO("generic_button_yes", false, ErrorDialogConfirm);

                    List<ConfirmationButtonVO> buttons = new List<ConfirmationButtonVO>() { buttonClose, buttonOk };
                    ConfirmationDialogPropertiesVO confirmationProperties = new ConfirmationDialogPropertiesVO("noAvailableUnits_dialog_title", "noAvailableUnits_dialog_text", buttons);
                    ScreenIdentifier screenIdentifier = new ScreenIdentifier("ConfirmationDialog", "Default");
                    OpenDialogVO openDialogVO = new OpenDialogVO(screenIdentifier, confirmationProperties);
                    OpenDialogSignal.Dispatch(openDialogVO, DialogPriority.ForceForeground);
                    break;
            }
        }

        private void ErrorDialogConfirm()
        {
            OpenArmyManagementDialogSignal.Dispatch();
        }
    }
}
