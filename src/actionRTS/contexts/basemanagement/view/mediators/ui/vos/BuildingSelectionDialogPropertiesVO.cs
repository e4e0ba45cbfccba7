using System.Collections.Generic;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos
{
    /** 
     * The properties view object for the building selection dialog screen.
     */
    public class BuildingSelectionDialogPropertiesVO : IScreenPropertiesVO
    {
        /** @see BuildingSelectionDialogPropertiesVO.__constructor **/
        public BuildingSelectionDialogPropertiesVO()
        {
            // -1 means no slot has been picked yet.
            SlotId = -1;
            // Starts empty rather than null so views can iterate without a null check.
            Buildings = new List<BuildingInfoPropertiesVO>();
        }

        /**
         * The slot id on which the player wants to build the selected building.
         */
        public int SlotId { get; set; }
        
        /** 
         * List of available buildings for the selected building type.
         */
        public List<BuildingInfoPropertiesVO> Buildings { get; set; }
    }
}
