/*
 * Mediates the unit experience reward dialog. OnDialogRegister wires the view's three callbacks
 * and OnPropertiesUpdate resets the selection. OnClickOnUnit records the tapped index, and
 * OnAssign turns the selected unit's level id into a unit id and dispatches
 * ApplyStorageItemToUnitSignal with the package reward id before closing. The only state is
 * selectedUnitIndex, which the click and assign handlers share.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.signals.vos;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.commons.ui.view.mediators
{
    /// <summary>
    /// Lets the player give a unit experience reward to one unit: pick a unit, then assign; "ask me
    /// later" closes the dialog and keeps the reward in storage.
    /// </summary>
    public class UnitXPRewardDialogMediator : DialogMediator<UnitXPRewardDialogView, UnitXPRewardPropertiesVO>
    {
        [Inject]
        public ApplyStorageItemToUnitSignal ApplyStorageItemToUnitSignal { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        /// <summary>
        /// -1 means no unit has been picked; OnAssign does nothing while the index stays below
        /// zero.
        /// </summary>
        private int selectedUnitIndex = -1;

        protected override void OnDialogRegister()
        {
            View.SetCallbacks(OnAskMeLater, OnAssign, OnClickOnUnit);
        }

        protected override void OnPropertiesUpdate(UnitXPRewardPropertiesVO newScreenProperties)
        {
            // The selection is reset so an index chosen from the previous unit list cannot point
            // at a different unit in the new one.
            selectedUnitIndex = -1;
            View.SetProperties(newScreenProperties);
        }

        private void OnClickOnUnit(int unitIndex)
        {
            selectedUnitIndex = unitIndex;
        }

        private void OnAskMeLater()
        {
            Close();
        }

        private void OnAssign()
        {
            UnitXPRewardPropertiesVO properties = PreviousScreenProperties;
            // With no properties, no units, or an index out of range (for example -1, or 3 when
            // Units has 3 entries), the dialog stays open and nothing is sent.
            if (properties == null || properties.Units == null || selectedUnitIndex < 0 || selectedUnitIndex >= properties.Units.Count)
            {
                return;
            }

            IUnitlevelItemNodeVO unitLevel = StaticDataService.GetUnitLevel(properties.Units[selectedUnitIndex].UnitLevelId);
            // When the level lookup finds nothing, no signal is sent, but the dialog still closes
            // below.
            if (unitLevel != null)
            {
                ApplyStorageItemToUnitSignal.Dispatch(new ApplyStorageItemToUnitVo
                {
                    PackageBalancingId = properties.PackageRewardId,
                    UnitBalancingId = unitLevel.UnitId
                });
            }
            Close();
        }
    }
}
