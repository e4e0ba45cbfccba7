using UnityEngine;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos
{
    /// <summary>
    /// Payload for opening the construction confirmation dialog.
    /// </summary>
    public class OpenConstructionConfirmationDialogSignalVO
    {
        /** @see OpenConstructionConfirmationDialogSignalVO.__constructor **/
        public OpenConstructionConfirmationDialogSignalVO()
        {
            // -1 ids mean unset; IsUpgrade false means a new construction by default.
            SlotId = -1;
            BuildingLevelId = -1;
            IsUpgrade = false;
        }

        /** 
         * The slot id on which the building is gonna be constructed or upgraded.
         */
        public int SlotId { get; set; }
        
        /** 
         * The level id of the current selected building in order to build or upgrade it.
         */
        public int BuildingLevelId { get; set; }

        /** 
         * A flag which tells, if the building is gonna be upgraded or constructed.
         */
        public bool IsUpgrade { get; set; }
        
        /** 
         * The id to the building.
         */
        public ServerEntityKey ItemId { get; set; }
    }
}
