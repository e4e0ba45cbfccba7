/*
 * Shows a timed progress bar for one building that is being built, upgraded or demolished, and
 * reports when the time runs out. Init records the item's identifiers, picks an icon by
 * construction state and starts the bar from the finishing time and total duration. Unless
 * IgnorePositioning is set, it then tracks the building in whichever scene view exists, checking
 * base management before defense. The bar's completion event is subscribed in Awake, removed in
 * OnDestroy, and forwarded to the callback given to Init, with this view as its argument.
 */
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.defense.view.views;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
    public class ConstructionProgressBarView : WorldObjectTrackerView
    {
        /// <summary>
        /// When true, Init starts the bar but sets no camera or target, so the bar keeps its own
        /// position.
        /// </summary>
        [SerializeField]
        public bool IgnorePositioning;

        [SerializeField]
        protected Sprite ConstructSprite;

        [SerializeField]
        protected Sprite DemolishSprite;

        [SerializeField]
        protected Image Icon;

        [SerializeField]
        protected TimeProgressBarView ProgressBar;

        [SerializeField]
        protected Sprite UpgradeSprite;

        /// <summary>
        /// Replaced on each Init call; null (the default) means completion is ignored.
        /// </summary>
        private UnityAction<ConstructionProgressBarView> onConstructionFinishedCallback;

        public int BalancingId { get; private set; }

        public ServerEntityKey ModelUniqueId { get; private set; }

        public override void Awake()
        {
            base.Awake();

            ProgressBar.ProgressCompleted += OnProgressCompleted;
        }

        public void Hide()
        {
            ProgressBar.HideBar();
        }

        public void Init(IContextMenuItemModel itemModel, UnityAction<ConstructionProgressBarView> onFinished = null)
        {
            ModelUniqueId = itemModel.ModelUniqueId;
            BalancingId = itemModel.BalancingId;
            onConstructionFinishedCallback = onFinished;

            // Any state other than NewBuilding or Upgrading gets the demolish sprite.
            switch (itemModel.ConstructionState)
            {
                case PlayerBaseConstructionState.NewBuilding:
                    Icon.sprite = ConstructSprite;
                    break;
                case PlayerBaseConstructionState.Upgrading:
                    Icon.sprite = UpgradeSprite;
                    break;
                default:
                    Icon.sprite = DemolishSprite;
                    break;
            }

            ProgressBar.Init(itemModel.ConstructionFinishingTimeInFuture, itemModel.ConstructionTime);

            if (IgnorePositioning)
            {
                return;
            }

            // Base management wins if both views exist; if neither exists, no camera or target is
            // set and the bar stays where it is.
            if (BaseManagementView.Instance != null)
            {
                SetCamera(BaseManagementView.Instance.Camera.Camera);
                // Base management looks the building up by slot, defense by the item's unique key.
                SetTarget(BaseManagementView.Instance.GetSlotView(itemModel.SlotId).transform);
                return;
            }

            if (DefenseView.Instance != null)
            {
                SetCamera(DefenseView.Instance.Camera.Camera);
                SetTarget(DefenseView.Instance.GetItemById(itemModel.ModelUniqueId).transform);
            }
        }

        public void Show()
        {
            ProgressBar.ShowBar();
        }

        protected void OnDestroy()
        {
            ProgressBar.ProgressCompleted -= OnProgressCompleted;
        }

        private void OnProgressCompleted()
        {
            if (onConstructionFinishedCallback != null)
            {
                onConstructionFinishedCallback(this);
            }
        }
    }
}
