/*
 * Shows one storage entry and passes its clicks on as the entry's model. SetProperties must run
 * first: until it sets Item, OnClick raises nothing. Each UI reference is optional, and a missing
 * one is just skipped. Whether the entry is new is decided by comparing the owned total with the
 * amount the caller says was last seen. The highlight is set apart from the entry's properties
 * through SetHighlighted.
 */
using System;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model.defense;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.defense.view.views.ui
{
    /// <summary>
    /// One storage entry button: free/total amount, level, a "new" badge when the player owns more
    /// than last seen, greyed out when nothing can be placed, and a highlight while placing it.
    /// </summary>
    public class DefenseStorageItemButtonView : MonoBehaviour
    {
        [SerializeField]
        protected Button Button;

        [SerializeField]
        protected Text AmountText;

        [SerializeField]
        protected Text LevelText;

        [SerializeField]
        protected GameObject NewBadge;

        [SerializeField]
        protected GameObject HighlightMarker;

        [SerializeField]
        protected GameObject DisabledOverlay;

        public event Action<IDefenseStorageItemModel> Clicked;

        public IDefenseStorageItemModel Item { get; private set; }

        public bool IsHighlighted { get; private set; }

        public bool IsNew { get; private set; }

        /// <summary>
        /// The listener is added once per object in Awake, so a pooled button keeps one listener
        /// however often it is reused.
        /// </summary>
        public void Awake()
        {
            if (Button != null)
            {
                Button.onClick.AddListener(OnClick);
            }
        }

        public void SetProperties(IDefenseStorageItemModel item, int lastSeenAmount)
        {
            Item = item;
            // For example, a total of 5 with 3 last seen makes the entry new. A total equal to or
            // below the last seen amount does not.
            IsNew = item.TotalAmount > lastSeenAmount;

            if (AmountText != null)
            {
                // Shown as free over total, for example "2/5" when 3 of 5 are already placed.
                AmountText.text = item.AvailableAmount + "/" + item.TotalAmount;
            }

            if (LevelText != null)
            {
                // A level of zero or below shows no text.
                LevelText.text = item.Level > 0 ? item.Level.ToString() : string.Empty;
            }

            if (NewBadge != null)
            {
                NewBadge.SetActive(IsNew);
            }

            if (DisabledOverlay != null)
            {
                // Every status other than Available greys the button out. The button stays
                // clickable, and the click is still raised.
                DisabledOverlay.SetActive(item.Status != DefenseStorageItemStatus.Available);
            }
        }

        public void SetHighlighted(bool highlighted)
        {
            IsHighlighted = highlighted;
            if (HighlightMarker != null)
            {
                HighlightMarker.SetActive(highlighted);
            }
        }

        public void OnClick()
        {
            Action<IDefenseStorageItemModel> handler = Clicked;
            // A click before SetProperties has set an item raises nothing.
            if (handler != null && Item != null)
            {
                handler(Item);
            }
        }
    }
}
