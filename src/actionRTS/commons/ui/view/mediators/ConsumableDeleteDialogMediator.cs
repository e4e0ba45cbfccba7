/*
 * Runs the consumable delete dialog. A delete tap in the view sends one DeleteConsumable request
 * with the item id and amount. On a successful confirmation the mediator shows an info alert and
 * closes the dialog. A flag blocks further requests until some confirmation arrives.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.view.mediators.vo;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui.view.mediators;
using com.elroria.network.enums;
using strange.extensions.signal.impl;
using UnityEngine.Events;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    public class ConsumableDeleteDialogMediator: DialogMediator<ConsumableDeleteDialogView, ConsumableDeleteDialogPropertiesVO>
    {
        [Inject]
        public ShowTextAlertSignal ShowTextAlertSignal { get; set; }

        [Inject]
        public DeleteConsumableSignal DeleteConsumableSignal { get; set; }

        [Inject]
        public DeleteConsumableConfirmSignal DeleteConsumableConfirmSignal { get; set; }

        /// <summary>
        /// Set when a delete request is sent and cleared by any confirmation, so repeated taps
        /// while waiting send nothing.
        /// </summary>
        private bool deletionInProgress;
        
        protected override void OnDialogRegister()
        {
            // The listener is removed in OnDialogRemove so it does not outlive the dialog.
            DeleteConsumableConfirmSignal.AddListener(OnConsumableDeletedConfirm);
        }

        protected override void OnDialogRemove()
        {
            DeleteConsumableConfirmSignal.RemoveListener(OnConsumableDeletedConfirm);
        }

        protected override void OnPropertiesUpdate(ConsumableDeleteDialogPropertiesVO properties)
        {
            // The view receives both callbacks again with each properties update.
            View.SetProperties(properties, OnCloseButton, OnDeleteItemTapped);
        }

        private void OnCloseButton()
        {
            Close();
        }

        private void OnConsumableDeletedConfirm(DeleteConsumableConfirmVO confirmVo, CommandStatusEnum status)
        {
            // Only Success shows the alert and closes the dialog; other statuses leave the dialog
            // open with no message.
            switch (status)
            {
                case CommandStatusEnum.Success:
                    ShowTextAlertSignal.Dispatch(new ShowTextAlertVO()
                    {
                        Type = TextAlertTypeEnum.Info,
                        Text = new TextLocalizeVO()
                        {
                            TextId = "alert_inventory_dialog_deleteSuccess",
                        }
                    });

                    Close();
                    break;
            }

            // Cleared after every status, so a failed deletion can be tried again.
            deletionInProgress = false;
        }

        private void OnDeleteItemTapped(int itemId, int amount)
        {
            // A second tap that comes before the confirmation is dropped.
            if (!deletionInProgress)
            {
                deletionInProgress = true;
                DeleteConsumableSignal.Dispatch(new DeleteConsumableVO()
                {
                    XmlId = itemId,
                    Amount = amount
                });
            }
        }
    }
}
