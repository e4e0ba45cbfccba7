/*
 * Shows the defense editing panel. It keeps one pooled requirement row per DefenseStorageItemType
 * and switches two frames depending on whether every row is fulfilled. It also toggles groups of
 * buttons for three display modes. SetProperties rebuilds all rows from scratch, while
 * AddOrUpdateRequirementItemView changes a single row and refreshes the frames. The caller
 * supplies the button handlers through SetCallbacks, and Awake puts the panel into its default
 * mode with the change-layout button hidden.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.contexts.defense.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.defense.view.views.ui;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model.defense;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.defense.view.views.ui
{
    public class MainDefensePanelView : PanelScreenView
    {
        [SerializeField]
        protected GameObject BottomButtons;

        [SerializeField]
        protected Button ButtonCancel;

        [SerializeField]
        protected Button ButtonExit;

        [SerializeField]
        protected Button ButtonRanges;

        [SerializeField]
        protected Button ButtonSave;

        [SerializeField]
        protected Button ButtonChangeLayout;

        [SerializeField]
        protected Button ButtonStoreAll;

        [SerializeField]
        protected GameObjectPool DefenseRequirementItemPool;

        [SerializeField]
        protected GameObject Requirements;

        [SerializeField]
        protected GameObject TopButtons;

        public GameObject FrameRequirementsMet;
        public GameObject FrameRequirementsNotMet;

        private UnityAction OnTapButtonRangesMediatorCallback;

        /// <summary>
        /// Keyed by requirement type, so a model whose type is already present reuses its row
        /// instead of taking another one from the pool.
        /// </summary>
        private readonly Dictionary<DefenseStorageItemType, DefenseRequirementItemView> defenseRequirementItems =
            new Dictionary<DefenseStorageItemType, DefenseRequirementItemView>();

        /// <summary>
        /// Returns true when there are no rows, because the loop then never runs. The values are
        /// copied into a new array on every read, so each check allocates once.
        /// </summary>
        public bool IsRequirementsFulfilled
        {
            get
            {
                DefenseRequirementItemView[] items = new DefenseRequirementItemView[defenseRequirementItems.Count];
                defenseRequirementItems.Values.CopyTo(items, 0);
                for (int i = 0; i < items.Length; i++)
                {
                    if (!items[i].IsFulfilled)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public void AddOrUpdateRequirementItemView(IDefenseRequirementItemModel requirementModel)
        {
            DefenseRequirementItemView requirementItem;
            // A row is taken from the pool only for a type not seen yet. For example, two updates
            // for the same type leave one row, showing the later model's values.
            if (!defenseRequirementItems.TryGetValue(requirementModel.Type, out requirementItem))
            {
                requirementItem = DefenseRequirementItemPool.Get<DefenseRequirementItemView>();
                defenseRequirementItems[requirementModel.Type] = requirementItem;
            }

            requirementItem.SetProperties(requirementModel);
            // Fulfilment is recomputed over all rows after this one changes, so a single unmet row
            // keeps the not-met frame visible.
            bool fulfilled = IsRequirementsFulfilled;
            // Both frames are optional; if either one is unassigned, neither is toggled.
            if (FrameRequirementsMet != null && FrameRequirementsNotMet != null)
            {
                FrameRequirementsMet.SetActive(fulfilled);
                FrameRequirementsNotMet.SetActive(!fulfilled);
            }
        }

        public void SetCallbacks(
            UnityAction onExit,
            UnityAction onSave,
            UnityAction onStoreAll,
            UnityAction onRanges,
            UnityAction onCancel)
        {
            // The ranges handler is stored and reached through OnTapButtonRanges instead of being
            // added directly, so a null handler does nothing on tap.
            OnTapButtonRangesMediatorCallback = onRanges;
            ButtonExit.onClick.AddListener(onExit);
            ButtonSave.onClick.AddListener(onSave);
            ButtonStoreAll.onClick.AddListener(onStoreAll);
            ButtonRanges.onClick.AddListener(OnTapButtonRanges);
            ButtonCancel.onClick.AddListener(onCancel);
        }

        public void SetProperties(MainDefensePanelPropertiesVO properties)
        {
            // All current rows go back to the pool first, so requirements missing from the new
            // properties disappear instead of lingering.
            Clean();
            for (int i = 0; i < properties.Requirements.Count; i++)
            {
                IDefenseRequirementItemModel requirement = properties.Requirements[i];
                AddOrUpdateRequirementItemView(requirement);
            }
        }

        public void ShowEverythingButCancelButton()
        {
            TopButtons.SetActive(true);
            Requirements.SetActive(true);
            BottomButtons.SetActive(true);
            ButtonCancel.gameObject.SetActive(false);
        }

        public void ShowOnlyCancelButton()
        {
            TopButtons.SetActive(false);
            Requirements.SetActive(false);
            BottomButtons.SetActive(false);
            ButtonCancel.gameObject.SetActive(true);
        }

        public void ShowRequirementsAndCancelButton()
        {
            TopButtons.SetActive(false);
            Requirements.SetActive(true);
            BottomButtons.SetActive(false);
            ButtonCancel.gameObject.SetActive(true);
        }

        protected override void Awake()
        {
            base.Awake();
            // The pool's template object is deactivated so that it is not shown itself.
            DefenseRequirementItemPool.Template.SetActive(false);
            ShowEverythingButCancelButton();
            this.ButtonChangeLayout.gameObject.SetActive(false);
        }

        private void Clean()
        {
            foreach (var defenseRequirementItem in defenseRequirementItems)
            {
                // Each row's GameObject is returned before the dictionary is cleared, which keeps
                // the dictionary and the pool's handed-out objects in step.
                DefenseRequirementItemPool.Return(defenseRequirementItem.Value.gameObject);
            }

            defenseRequirementItems.Clear();
        }

        private void OnTapButtonRanges()
        {
            if (OnTapButtonRangesMediatorCallback != null)
            {
                OnTapButtonRangesMediatorCallback();
            }
        }
    }
}
