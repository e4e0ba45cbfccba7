/*
 * Keeps one pooled button per storage entry, keyed by balancing id, plus a separate list of those
 * ids in display order. UpdateButtons makes the shown set match a given list, while UpdateButton
 * adds, refreshes or removes one entry. RemoveButton is the one place a button is released: it
 * unhooks the click, clears the highlight and returns the button to the pool. Init must receive
 * the data access object before the buttons are built, because it supplies the last seen amounts
 * that decide each "new" badge.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.contexts.main.model.defense;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.defense.view.views.ui
{
    /// <summary>
    /// The storage bar of the defense editor: one button per storage entry (keyed by balancing id).
    /// A click is passed on through ButtonClicked; the mediator decides what it starts.
    /// </summary>
    public class DefenseStoragePanelView : PanelScreenView
    {
        [SerializeField]
        protected GameObjectPool ButtonPool = new GameObjectPool();

        /// <summary>
        /// Both this dictionary and the order list below always hold the same ids; RemoveButton and
        /// UpdateButton update them together.
        /// </summary>
        private readonly Dictionary<int, DefenseStorageItemButtonView> buttons = new Dictionary<int, DefenseStorageItemButtonView>();
        /// <summary>
        /// A new entry is appended at the end, so the order in which buttons were first added is
        /// the display order. It does not follow the order of a later list passed to UpdateButtons.
        /// </summary>
        private readonly List<int> order = new List<int>();
        private IDefenseDAO defenseDAO;

        public event Action<IDefenseStorageItemModel> ButtonClicked;

        /// <summary>
        /// Storage entries in display order.
        /// </summary>
        public List<IDefenseStorageItemModel> Items
        {
            get
            {
                List<IDefenseStorageItemModel> result = new List<IDefenseStorageItemModel>();
                for (int i = 0; i < order.Count; i++)
                {
                    // Built fresh on each read, so changing the returned list does not touch the
                    // panel.
                    result.Add(buttons[order[i]].Item);
                }

                return result;
            }
        }

        public void Init(List<IDefenseStorageItemModel> items, IDefenseDAO dao)
        {
            defenseDAO = dao;
            UpdateButtons(items);
        }

        /// <summary>
        /// Shows exactly the given entries: known ones are refreshed, new ones added, the rest
        /// removed.
        /// </summary>
        public void UpdateButtons(List<IDefenseStorageItemModel> items)
        {
            // Ids in the given list; duplicate ids collapse into one entry and refresh the same
            // button.
            HashSet<int> keep = new HashSet<int>();
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    keep.Add(items[i].BalancingId);
                    UpdateButton(items[i]);
                }
            }

            // The loop walks backwards because RemoveButton takes ids out of the order list during
            // the walk.
            for (int i = order.Count - 1; i >= 0; i--)
            {
                if (!keep.Contains(order[i]))
                {
                    RemoveButton(order[i]);
                }
            }
        }

        /// <summary>
        /// Refreshes (or adds) the button of one entry. An entry that left storage (no models any
        /// more) loses its button.
        /// </summary>
        public void UpdateButton(IDefenseStorageItemModel item)
        {
            if (item == null)
            {
                return;
            }

            // A total of zero or less means the entry left storage, so its button is removed and
            // not refreshed.
            if (item.TotalAmount <= 0)
            {
                RemoveButton(item.BalancingId);
                return;
            }

            DefenseStorageItemButtonView button;
            if (!buttons.TryGetValue(item.BalancingId, out button))
            {
                button = ButtonPool.Get<DefenseStorageItemButtonView>();
                // With the pool unable to give a button, the entry is skipped and no id is
                // recorded, so the dictionary and order list stay matched.
                if (button == null)
                {
                    return;
                }

                // The click is hooked here and unhooked in RemoveButton, so a reused button raises
                // the panel's event only once.
                button.Clicked += OnButtonClicked;
                buttons[item.BalancingId] = button;
                order.Add(item.BalancingId);
            }

            // With no data access object the last seen amount equals the total, so no entry is
            // shown as new.
            int lastSeen = defenseDAO != null ? defenseDAO.GetLastSeenStorageItemAmount(item.BalancingId) : item.TotalAmount;
            button.SetProperties(item, lastSeen);
        }

        public void HighlightButton(int balancingId)
        {
            foreach (KeyValuePair<int, DefenseStorageItemButtonView> pair in buttons)
            {
                // At most one button ends up highlighted; an id with no button highlights none.
                pair.Value.SetHighlighted(pair.Key == balancingId);
            }
        }

        public void UnhighlightButtons()
        {
            foreach (DefenseStorageItemButtonView button in buttons.Values)
            {
                button.SetHighlighted(false);
            }
        }

        public void Clean()
        {
            for (int i = order.Count - 1; i >= 0; i--)
            {
                RemoveButton(order[i]);
            }
        }

        private void RemoveButton(int balancingId)
        {
            DefenseStorageItemButtonView button;
            if (!buttons.TryGetValue(balancingId, out button))
            {
                return;
            }

            button.Clicked -= OnButtonClicked;
            // The highlight is cleared before the button returns to the pool, so a reused button
            // does not start highlighted.
            button.SetHighlighted(false);
            ButtonPool.Return(button.gameObject);
            buttons.Remove(balancingId);
            order.Remove(balancingId);
        }

        private void OnButtonClicked(IDefenseStorageItemModel item)
        {
            Action<IDefenseStorageItemModel> handler = ButtonClicked;
            if (handler != null)
            {
                handler(item);
            }
        }
    }
}
