/*
 * Shows a unit's battle readiness on top of the shared unit info: blocked, repairing or dead, each
 * drawn with a dimmed canvas group. SetProperties keeps the UnitInfoVO, then refreshes the status
 * icons and the consumable icons. While a repair is running, a countdown is started, and when it
 * expires OnRepairFinished restores full health in both the VO and the slider before re-evaluating
 * the status. The click listener reads the stored properties when the click happens, so it always
 * reports the most recently set unit id.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.main.retentionchests.view.views;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
    public class UnitInfoBattleStatusView : UnitInfoViewBase
    {
        #region Barracks

        [SerializeField]
        public RemainingDurationView RepairTimeText;

        [SerializeField]
        protected CanvasGroup UnitInfoCanvasGroup;

        #endregion

        #region Blocked State

        [Header("Blocked State")]
        [SerializeField]
        protected GameObject BlockedIcon;

        [SerializeField]
        protected GameObject RepairIcon;

        #endregion

        #region Equipped Consumables

        [Header("Equipped Consumables")]
        [SerializeField]
        protected Image BoosterItemIcon;

        [SerializeField]
        protected Image CombatItemIcon;

        #endregion
        
        #region Fields

        private IconsConfiguration iconsConfiguration;
        private UnitInfoVO properties;
        #endregion


        #region Public Methods

        /// <summary>
        /// Callers pass a UnitInfoVO here; the status and item updates read its repair, health and
        /// consumable fields.
        /// </summary>
        public override void SetProperties(UnitInfoVOBase properties)
        {
            base.SetProperties(properties);
            this.properties = properties as UnitInfoVO;
            UpdateButtonStatus();
            UpdateEquippedItems();
        }

        #endregion

        #region Private Methods

        private void UpdateButtonStatus()
        {
            // RepairFinishingTimeInFuture is compared against Time.realtimeSinceStartup. For
            // example, 130 against a current 100 means 30 seconds remain, which counts as
            // repairing.
            bool isRepairing = (properties.RepairFinishingTimeInFuture - Time.realtimeSinceStartup) > 0;
            bool isBlocked = properties.IsUnitAllowedOnMap == false;
            bool isDead = properties.UnitHealth <= 0;

            BlockedIcon.SetActive(isBlocked);
            // Blocked outranks everything else: a blocked unit shows only the blocked icon, with
            // no repair icon and no timer.
            RepairIcon.SetActive((isRepairing || isDead) && !isBlocked);
            RepairTimeText.gameObject.SetActive(isRepairing && !isBlocked);

            if (isRepairing && !isBlocked)
            {
                RepairTimeText.SetRemainingDuration(properties.RepairFinishingTimeInFuture - Time.realtimeSinceStartup);
                // Every call made during a repair subscribes again, while OnRepairFinished removes
                // one subscription each time it runs.
                RepairTimeText.TimerExpired += OnRepairFinished;
            }

            // Any one of repairing, dead or blocked dims the whole info to half opacity.
            float alpha = 1f;
            if (isRepairing || isDead || isBlocked)
            {
                alpha = 0.5f;
            }
            UnitInfoCanvasGroup.alpha = alpha;
        }

        /// <summary>
        /// After health is set to max and the finish time has passed, UpdateButtonStatus finds
        /// neither repairing nor dead, so only a block can still dim the view.
        /// </summary>
        private void OnRepairFinished()
        {
            RepairTimeText.TimerExpired -= OnRepairFinished;
            properties.UnitHealth = properties.UnitMaxHealth;
            Health.value = properties.UnitMaxHealth;
            UpdateButtonStatus();
        }

        private void UpdateEquippedItems()
        {
            // If the asset callback arrives later than this call, iconsConfiguration is still null
            // below, and the sprites are only filled in on a later SetProperties call.
            if (AssetProvider.Instance != null)
                AssetProvider.Instance.GetAsset<IconsConfiguration>("IconsConfiguration", new RetrieveAssetFromAssetBundleDelegate<IconsConfiguration>
                    (configuration => iconsConfiguration = configuration));

            bool isBoosterConsumable = properties.BoosterConsumable != null;
            if(isBoosterConsumable && iconsConfiguration != null)
            {
                BoosterItemIcon.sprite = iconsConfiguration.GetSmallSpriteForConsumable (properties.BoosterConsumable.ConsumableId);
                BoosterItemIcon.SetNativeSize();
            }
            // The slot's parent is shown whenever a consumable exists, even if its sprite could
            // not be set yet.
            BoosterItemIcon.transform.parent.gameObject.SetActive(isBoosterConsumable);

            bool isCombatConsumable = properties.CombatConsumable != null;
            if(isCombatConsumable && iconsConfiguration != null)
            {
                CombatItemIcon.sprite = iconsConfiguration.GetSmallSpriteForConsumable (properties.CombatConsumable.ConsumableId);
                CombatItemIcon.SetNativeSize();
            }
            CombatItemIcon.transform.parent.gameObject.SetActive(isCombatConsumable);
        }

        public void AddOnClickListener(UnityAction<int> onUnitInfoClicked)
        {
            // properties is read inside the lambda, so the id comes from the latest SetProperties
            // call and not from the one current when the listener was added.
            Button.onClick.AddListener(() =>
            {
                onUnitInfoClicked(properties.UnitEntityId);
            });
        }

        #endregion
    }
}
