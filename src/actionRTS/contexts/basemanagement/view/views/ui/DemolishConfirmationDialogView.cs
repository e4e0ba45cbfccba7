/*
 * Asks the player to confirm demolishing the building in a slot and shows what will be refunded.
 * InitDialog wires Back and No to the close callback and Yes to the confirm callback. The slot ID
 * is read when Yes is clicked, so SetProperties may run after InitDialog.
 */
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.elroria.actionRTS.contexts.main.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
    public class DemolishConfirmationDialogView : DialogScreenView
    {
        [SerializeField]
        protected RewardsView Refunds;

        [SerializeField]
        protected Button BackButton;

        [SerializeField]
        protected Button NoButton;

        [SerializeField]
        protected Button YesButton;

        /// <summary>
        /// Remains -1 until SetProperties runs, so a Yes click before that passes -1.
        /// </summary>
        private int _slotId = -1;
        
        public void InitDialog(UnityAction onClose, UnityAction<int> onConfirm)
        {
            BackButton.onClick.AddListener(onClose);
            NoButton.onClick.AddListener(onClose);

            YesButton.onClick.AddListener(() => onConfirm(_slotId));
        }

        public void SetProperties(DemolishConfirmationDialogPropertiesVO properties)
        {
            _slotId = properties.SlotId;

            Refunds.Init(properties.Refunds, null);
            // Init runs even for a null or empty list; the refunds block is then hidden.
            Refunds.gameObject.SetActive(properties.Refunds != null && properties.Refunds.Count > 0);
        }
    }
}
