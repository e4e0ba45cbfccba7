/*
 * Keeps a pooled list of repair rows and the last known steel and hard currency, so each row's
 * affordability can be recomputed whenever the resources or a row change. SetProperties rebuilds
 * every row from a properties VO, and the Update methods then patch one row by unit id or all rows
 * at once. Start-repair and instant-finish events from rows go through this view's own forwarders
 * to the callbacks given to SetRepairCallbacks. The forwarders read those fields at call time, so
 * SetRepairCallbacks may come before or after SetProperties. The repair-all button is raised as
 * the RepairAll event.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.ui.view.views;
using Core.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// The army: one repair row per unit, the player's steel and hard currency, and a "repair all"
    /// button priced in hard currency.
    /// </summary>
    public class ArmyManagementDialogView : DialogScreenView
    {
        /// <summary>
        /// Set in Awake to the latest awakened view. It is cleared on destroy only if it still
        /// points at this one, so an older view's teardown does not wipe a newer instance.
        /// </summary>
        public static ArmyManagementDialogView Instance { get; private set; }

        public Button ButtonBack;
        public Button ButtonCancel;
        public ButtonWithCostView RepairAllButton;
        public GameObjectPool UnitRepairInfoPool = new GameObjectPool();
        public Text SteelAmount;
        public Text HardCurrencyAmount;
        public Text DamagedUnitsAmount;
        public GameObject DamagedUnitsNotification;

        private readonly List<UnitRepairInfoView> unitRepairInfoViews = new List<UnitRepairInfoView>();
        /// <summary>
        /// Rows that already carry the OnStartRepair listener. The set is kept across SetProperties
        /// calls because rows come back from the pool with that listener still attached.
        /// </summary>
        private readonly HashSet<UnitRepairInfoView> wiredRows = new HashSet<UnitRepairInfoView>();
        private UnityAction<int> onStartRepair;
        private Action<int> onInstantFinish;
        /// <summary>
        /// Last values passed to UpdateAvailableResources; both start at 0. Before that first call,
        /// a row costing 0 counts as affordable and any positive cost counts as missing.
        /// </summary>
        private long availableSteel;
        private long availableHardCurrency;

        public event Action RepairAll;

        /// <summary>The unit rows, in list order.</summary>
        public List<UnitRepairInfoView> UnitRepairInfoViewsList
        {
            get { return unitRepairInfoViews; }
        }

        protected override void Awake()
        {
            Instance = this;
            base.Awake();
            RepairAllButton.Click += OnRepairAll;
        }

        protected override void OnDestroy()
        {
            RepairAllButton.Click -= OnRepairAll;
            if (Instance == this)
            {
                Instance = null;
            }
            base.OnDestroy();
        }

        public void SetCallbacks(Action onBack, Action onCancel)
        {
            // ButtonCancel is optional in the prefab and gets a listener only when assigned;
            // ButtonBack is expected to be set.
            ButtonBack.onClick.AddListener(() => onBack());
            if (ButtonCancel != null)
            {
                ButtonCancel.onClick.AddListener(() => onCancel());
            }
        }

        public void SetRepairCallbacks(UnityAction<int> startRepair, Action<int> instantFinish)
        {
            onStartRepair = startRepair;
            onInstantFinish = instantFinish;
        }

        public void SetProperties(ArmyManagementDialogPropertiesVO properties)
        {
            // InstantFinish is unhooked before the row goes back to the pool, so a reused row does
            // not fire OnInstantFinish once for every past fill. The start-repair listener stays
            // attached (see wiredRows).
            foreach (UnitRepairInfoView row in unitRepairInfoViews)
            {
                row.InstantFinish -= OnInstantFinish;
                UnitRepairInfoPool.Return(row.gameObject);
            }
            unitRepairInfoViews.Clear();

            foreach (UnitRepairInfoPropertiesVO unit in properties.Units)
            {
                UnitRepairInfoView row = UnitRepairInfoPool.Get<UnitRepairInfoView>();
                // When the pool cannot deliver a row, that unit is left out and the remaining
                // units are still listed.
                if (row == null)
                {
                    continue;
                }
                // Pooled rows keep their repair listener, so each row is wired once.
                if (wiredRows.Add(row))
                {
                    row.SetCallbacks(OnStartRepair);
                }
                row.InstantFinish += OnInstantFinish;
                row.Init(unit);
                unitRepairInfoViews.Add(row);
            }
        }

        public void UpdateUnitInfo(UnitRepairInfoPropertiesVO unit)
        {
            UnitRepairInfoView row = FindRow(unit.UnitId);
            if (row != null)
            {
                row.Init(unit);
                // Init refills the row, so affordability is checked again against the stored
                // steel; for example, 300 steel against a SteelCost of 250 gives true.
                row.UpdateHasEnoughSteel(availableSteel >= row.SteelCost);
            }
        }

        public void UpdateUnitRepairingInstantFinish(int unitId, long instantFinishCost)
        {
            UnitRepairInfoView row = FindRow(unitId);
            if (row != null)
            {
                row.UpdateInstantFinishCost(instantFinishCost);
                // Compared against the stored hard currency; with 20 stored, a cost of 25 shows as
                // missing.
                row.UpdateHasEnoughResourcesForInstantFinish(availableHardCurrency >= instantFinishCost);
            }
        }

        public void UpdateUnitHealth(int unitId, long healthPoints, long maxHealthPoints)
        {
            UnitRepairInfoView row = FindRow(unitId);
            if (row != null)
            {
                row.UpdateHealth(healthPoints, maxHealthPoints);
            }
        }

        public void UpdateAvailableResources(long steel, long hardCurrency)
        {
            availableSteel = steel;
            availableHardCurrency = hardCurrency;
            SteelAmount.text = Localize.Number(steel);
            HardCurrencyAmount.text = Localize.Number(hardCurrency);
            // Every row is refreshed from the new totals, so a change in resources needs no new
            // properties.
            foreach (UnitRepairInfoView row in unitRepairInfoViews)
            {
                row.UpdateHasEnoughSteel(steel >= row.SteelCost);
                row.UpdateHasEnoughResourcesForInstantFinish(hardCurrency >= row.InstantFinishCost);
            }
        }

        public void UpdateRepairAllCost(long cost, bool hasEnoughHardCurrency, bool hasDamagedUnits)
        {
            RepairAllButton.SetCost(cost);
            RepairAllButton.UpdateHasEnoughResources(hasEnoughHardCurrency);
            // Whether the button can be tapped depends on damaged units, not on affordability; a
            // cost the player cannot pay is shown only by colour.
            RepairAllButton.SetInteractable(hasDamagedUnits);
        }

        public void UpdateDamagedUnits(int damagedUnits)
        {
            if (DamagedUnitsAmount != null)
            {
                DamagedUnitsAmount.text = damagedUnits.ToString();
            }
            if (DamagedUnitsNotification != null)
            {
                // The badge shows only when at least one unit is damaged; both the count text and
                // the badge are optional.
                DamagedUnitsNotification.SetActive(damagedUnits > 0);
            }
        }

        /// <summary>Instant finish of a unit's repair, as if its button was tapped.</summary>
        public void OnInstantFinish(int unitId)
        {
            if (onInstantFinish != null)
            {
                onInstantFinish(unitId);
            }
        }

        private void OnStartRepair(int unitId)
        {
            if (onStartRepair != null)
            {
                onStartRepair(unitId);
            }
        }

        private void OnRepairAll()
        {
            Action handler = RepairAll;
            if (handler != null)
            {
                handler();
            }
        }

        private UnitRepairInfoView FindRow(int unitId)
        {
            // Linear search that returns null when no row has the id, and every caller then does
            // nothing. With duplicate ids, the first row in list order wins.
            return unitRepairInfoViews.Find(row => row.UnitId == unitId);
        }
    }
}
