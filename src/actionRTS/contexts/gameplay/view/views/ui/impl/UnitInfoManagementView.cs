/*
 * Shows a unit's repair management on top of the shared unit info. The view is in one of three
 * states: repairing, with a timer and a skip button priced in hard currency; damaged, with a steel
 * cost, the full repair time and a repair button; or at full health, with none of these. The
 * health slider and percentage are refreshed on every UpdateRepairStatus call.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.assetbundle.assetprovider;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
    public class UnitInfoManagementView : UnitInfoViewBase
    {
        #region Management Properties

        [SerializeField]
        public DurationLocalizer RepairTimeText;

        [SerializeField]
        protected NumberLocalizer RepairCost;

        [SerializeField]
        protected NumberLocalizer HealthInPercent;

        [SerializeField]
        protected Button RepairButton;

        [SerializeField]
        protected ButtonWithCostView SkipRepairButton;

        #endregion

        #region Fields

        private IconsConfiguration iconsConfiguration;
        private UnitInfoVO properties;
        #endregion

        #region Public Methods

        public override void SetProperties(UnitInfoVOBase properties)
        {
            base.SetProperties(properties);

            this.properties = properties as UnitInfoVO;
            UpdateRepairStatus();
        }

        public void UpdateRepairStatus()
        {
            // Any positive finish time counts as repairing here, without comparing it to the
            // current time.
            bool isRepairing = properties.RepairFinishingTimeInFuture > 0;
            bool needsRepair = properties.UnitHealth < properties.UnitMaxHealth;

            if (isRepairing)
            {
                // Remaining time is the finish time minus realtimeSinceStartup, for example 130 -
                // 100 = 30 seconds.
                RepairTimeText.Time = properties.RepairFinishingTimeInFuture - Time.realtimeSinceStartup;
                SkipRepairButton.SetCost(properties.RepairSkipHardCurrencyCost);
            }
            else if (needsRepair)
            {
                // A damaged unit that is not repairing shows the steel cost and the full repair
                // duration instead.
                RepairCost.Value = properties.RepairSteelCost;
                RepairTimeText.Time = properties.RepairTime;
            }

            // The timer row appears in both the repairing and the damaged state, while the cost
            // row and repair button appear only for a damaged unit that is not already repairing.
            RepairTimeText.transform.parent.gameObject.SetActive(isRepairing || needsRepair);
            RepairCost.transform.parent.gameObject.SetActive(!isRepairing && needsRepair);
            RepairButton.gameObject.SetActive(!isRepairing && needsRepair);
            SkipRepairButton.gameObject.SetActive(isRepairing);

            Health.value = properties.UnitHealth;
            // Uses the slider's normalized value. For example, 45 health of 60 with a minimum of 0
            // gives 0.75, which shows as 75.
            HealthInPercent.Value = Mathf.RoundToInt(Health.normalizedValue * 100);
        }

        public void AddOnRepairListener(UnityAction onRepairTapped)
        {
            RepairButton.onClick.AddListener(onRepairTapped);
        }

        public void AddOnSkipRepairListener(UnityAction onSkipUnitRepairTapped)
        {
            // The given action is wrapped through its Invoke method and subscribed to the skip
            // button's Click event.
            SkipRepairButton.Click += onSkipUnitRepairTapped.Invoke;
        }

        #endregion
    }
}
