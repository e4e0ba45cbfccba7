/*
 * Tracks a resource building slot on screen with a bubble and estimates its production locally
 * between model updates. SetupCollectBubble wires the tap callback and stores the slot id,
 * threshold factor, storage limit, current amount and production rate, then follows the slot's
 * transform through the base camera. UpdateResourceBubble refreshes the same values from a newer
 * slot model but keeps the slot id and threshold factor. Each Update adds production up to the
 * limit, shows the bubble once the amount reaches the threshold and picks the state sprite, and
 * tapping reports the slot id.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.basemanagement.view.views.ui
{
    public class CollectResourceBubbleView : WorldObjectTrackerView
    {
        [Header("Bubble State Sprites")]
        public Sprite PlayerStorageFull;
        public Sprite BuildingStorageFull;
        public Sprite BuildingStoragePartiallyFull;

        [Header("Resource Icon Sprites")]
        public Sprite ResourceFuel;
        public Sprite ResourceIron;

        [Header("Bubble Visual Objects")]
        public GameObject Bubble;
        public Button CollectButton;
        public Image ResourceIcon;
        public Image BubbleStateImage;

        private UnityEngine.Events.UnityAction<int> CollectResourceCallback;

        private int slotId;
        private int buildingResourceId;
        /// <summary>
        /// Multiplied directly by the storage limit, so 0.5 with a limit of 1000 gives a threshold
        /// of 500.
        /// </summary>
        private double thresholdPercent;

        bool isBuildingUpgrading;
        bool isStorageSpaceFull;

        private double resourceThreshold;
        private double resCurrentlyProduced;
        private double resProdRatePerSecond;
        private double resBuildingStorageLimit;

        /// <summary>
        /// Sets the collect bubble.
        /// </summary>
        /// <param name="threshold">Threshold.</param>
        /// <param name="callback">Callback.</param>
        public void SetupCollectBubble(double threshold, bool isStorageFull, IPlayerBaseSlotModel slotModel, UnityEngine.Events.UnityAction<int> callback)
        {
            isStorageSpaceFull = isStorageFull;

            CollectResourceCallback = callback;
            if (this.CollectButton != null)
            {
                // The panel reuses bubbles, so the listener is removed before being added again
                // to keep a single one.
                this.CollectButton.onClick.RemoveListener(OnButtonTapped);
                this.CollectButton.onClick.AddListener(OnButtonTapped);
            }

            // Hidden here and left to the next Update to show again.
            Bubble.SetActive(false);

            slotId = slotModel.SlotID;
            thresholdPercent = threshold;

            // A building under construction stops Update entirely, so the bubble stays hidden and
            // no production is added.
            isBuildingUpgrading = slotModel.Building.Construction != null;

            resBuildingStorageLimit = slotModel.Building.ResourceLimit;
            buildingResourceId = slotModel.Building.ResourceId;

            resCurrentlyProduced = slotModel.Building.ResourceAmount;
            resourceThreshold = thresholdPercent * resBuildingStorageLimit;

            //converts resource production rate from hourly to seconds value
            resProdRatePerSecond = (slotModel.Building.ResourceProductionRate) / (60f * 60f);

            // The one resource id the code checks picks the fuel icon, and every other id gets the
            // iron icon.
            ResourceIcon.sprite = buildingResourceId == 101000002 ? ResourceFuel : ResourceIron;

            // Needs BaseManagementView.Instance and a slot view for this slot id to exist when
            // called.
            SetCamera(BaseManagementView.Instance.Camera.Camera);

            SetTarget(BaseManagementView.Instance.GetSlotView(slotModel.SlotID).transform);
        }

        public void UpdateResourceBubble(bool isStorageFull, IPlayerBaseSlotModel slotModel)
        {
            isStorageSpaceFull = isStorageFull;
            Bubble.SetActive(false);

            isBuildingUpgrading = slotModel.Building.Construction != null;

            resBuildingStorageLimit = slotModel.Building.ResourceLimit;
            buildingResourceId = slotModel.Building.ResourceId;

            resCurrentlyProduced = slotModel.Building.ResourceAmount;
            resourceThreshold = thresholdPercent * resBuildingStorageLimit;

            //converts resource production rate from hourly to seconds value
            resProdRatePerSecond = (slotModel.Building.ResourceProductionRate) / (60f * 60f);
        }

        public void UpdateResourceStorageStatus(bool isStorageFull)
        {
            // Only the flag changes here, and the sprite follows on the next Update while the
            // bubble is shown.
            isStorageSpaceFull = isStorageFull;
        }

        public int GetTrackedResourceId()
        {
            return buildingResourceId;
        }

        public override void Update()
        {
            if(!isBuildingUpgrading)
            {
                if (resCurrentlyProduced < resBuildingStorageLimit)
                {
                    // The hourly rate was divided by 3600, so 3600 per hour adds 1 per second. The
                    // last frame before the limit can push the amount slightly past it.
                    resCurrentlyProduced += resProdRatePerSecond * Time.deltaTime;
                }

                Bubble.SetActive(resCurrentlyProduced >= resourceThreshold);

                if (Bubble.activeInHierarchy)
                {
                    // Player storage full takes priority, then building storage full, then
                    // partially full.
                    if (isStorageSpaceFull)
                    {
                        // Comparing names avoids reassigning the same sprite every frame. This
                        // reads the current sprite, so the image needs one assigned beforehand.
                        if (BubbleStateImage.sprite.name != PlayerStorageFull.name)
                        {
                            BubbleStateImage.sprite = PlayerStorageFull;
                        }
                    }
                    else
                    {
                        if (resCurrentlyProduced >= resBuildingStorageLimit)
                        {
                            if (BubbleStateImage.sprite.name != BuildingStorageFull.name)
                            {
                                BubbleStateImage.sprite = BuildingStorageFull;
                            }
                        }
                        else
                        {
                            if (BubbleStateImage.sprite.name != BuildingStoragePartiallyFull.name)
                            {
                                BubbleStateImage.sprite = BuildingStoragePartiallyFull;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the resource.
        /// </summary>
        private void OnButtonTapped()
        {
            // With no callback set, a tap does nothing.
            if (this.CollectResourceCallback != null)
            {
                CollectResourceCallback(this.slotId);
            }
        }
    }
}
