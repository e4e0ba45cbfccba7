/*
 * Keeps the chosen amount between 1 and the owned amount through SetAmount, which every plus or
 * minus tap and each SetProperties call goes through. Delete passes the item id and the current
 * amount to the callback given in SetProperties.
 */
using System;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// Asks how many of a consumable to delete (1 up to the amount owned) and confirms.
    /// </summary>
    public class ConsumableDeleteDialogView : DialogScreenView
    {
        public TextLocalizer ItemName;
        public Text AmountText;
        public Button MinusButton;
        public Button PlusButton;
        public Button DeleteButton;
        public Button CloseButton;

        private ConsumableItemVO item;
        private int amount;
        private Action<int, int> onDelete;

        protected override void Awake()
        {
            base.Awake();
            MinusButton.onClick.AddListener(() => SetAmount(amount - 1));
            PlusButton.onClick.AddListener(() => SetAmount(amount + 1));
            DeleteButton.onClick.AddListener(OnDeleteClicked);
        }

        public void SetProperties(ConsumableDeleteDialogPropertiesVO properties, Action onClose, Action<int, int> onDeleteItem)
        {
            item = properties.ItemVo;
            onDelete = onDeleteItem;
            // Close listeners are replaced on each call, so only the latest onClose runs.
            CloseButton.onClick.RemoveAllListeners();
            CloseButton.onClick.AddListener(() => onClose());
            ItemName.Text = item != null ? item.ConsumableName : string.Empty;
            SetAmount(1);
        }

        private void SetAmount(int newAmount)
        {
            // The upper limit is at least 1, even when the owned amount is 0 or negative or no
            // item is set.
            int max = item != null ? Math.Max(1, item.ConsumableAmount) : 1;
            // For example, when owning 3, a tap that would reach 4 stays at 3 and one that would
            // reach 0 stays at 1. The matching button is disabled at each limit.
            amount = Math.Max(1, Math.Min(max, newAmount));
            AmountText.text = amount.ToString();
            MinusButton.interactable = amount > 1;
            PlusButton.interactable = amount < max;
        }

        private void OnDeleteClicked()
        {
            // Deleting does not close the dialog here; that is left to the callback.
            if (item != null && onDelete != null)
            {
                onDelete(item.ConsumableId, amount);
            }
        }
    }
}
