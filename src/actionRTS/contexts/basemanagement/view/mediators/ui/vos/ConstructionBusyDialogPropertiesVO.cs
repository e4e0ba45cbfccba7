using System;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos
{
    /// <summary>
    /// Data for the dialog shown when a slot already has a construction or upgrade running.
    /// </summary>
    public class ConstructionBusyDialogPropertiesVO : IScreenPropertiesVO
    {
        /** @see ConstructionBusyDialogPropertiesVO.__constructor **/
        public ConstructionBusyDialogPropertiesVO()
        {
            // -1 sentinels mark slot, level and cost as not yet filled in; BuildingAssetName and
            // ItemId stay unset.
            SlotId = -1;
            BuildingLevelId = -1;
            BuildingName = String.Empty;
            // A cost of -1 means no instant finish price has been supplied.
            InstantFinishCost = -1L;
        }
        
        /** 
         * The slot id on which the building is constructed or upgraded.
         */
        public int SlotId { get; set; }
        
        /** 
         * The building level id of the current upgrading or constructing building.
         */
        public int BuildingLevelId { get; set; }
        
        /** 
         * The name of the building.
         */
        public String BuildingName { get; set; }
        
        /**
         * The name of the building Asset in database.
         */
        public string BuildingAssetName { get; set; }
        
        /** 
         * The finishing time of the current upgrade given as a float representing the remaining seconds.
         */
        public float FinishingTimeInFuture { get; set; }
        
        /** 
         * The instant finish cost.
         */
        public long InstantFinishCost { get; set; }
        
        /** 
         * The id to the building.
         */
        public ServerEntityKey ItemId { get; set; }
    }
}
