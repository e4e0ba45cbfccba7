/*
 * Carries the unlock slot dialog's data: the slot, the required player level, the steel, fuel and
 * hard currency costs with a flag for whether the player can afford each, and the buildings listed
 * for the slot.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos
{
    public class UnlockSlotDialogPropertiesVO : IScreenPropertiesVO
    {
        /** @see UnlockSlotDialogPropertiesVO.__constructor **/
        public UnlockSlotDialogPropertiesVO()
        {
            // Id, level and costs start at -1 until a caller sets them, while the affordability
            // flags and IsHardCurrencyOnly keep their default of false.
            SlotId = -1;
            RequiredPlayerLevel = -1;
            SteelCost = -1L;
            FuelCost = -1L;
            HardCurrencyCost = -1L;
            Buildings = new List<BuildingInfoPropertiesVO>();
            
        }
        public int SlotId { get; set; }
        public bool IsHardCurrencyOnly { get; set; }
        public int RequiredPlayerLevel { get; set; }
        public long SteelCost { get; set; }
        public long FuelCost { get; set; }
        public bool PlayerHasEnoughSteel { get; set; }
        public bool PlayerHasEnoughFuel { get; set; }
        public bool PlayerHasEnoughHardCurrency { get; set; }
        public long HardCurrencyCost { get; set; }
        public  List<BuildingInfoPropertiesVO> Buildings { get; set; }
    }
}
