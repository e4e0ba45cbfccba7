using UnityEngine;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos
{
    /** 
     * A signal's VO class which is used to store all necessary data we need to display to the user in "info dialog"-view.
     */
    public class OpenBuildingInfoDialogSignalVo
    {
        /**
         * @see OpenBuildingInfoDialogSignalVo.__constructor
         */
        public OpenBuildingInfoDialogSignalVo()
        {
            // -1 marks slot and level as not set; ItemId stays null until assigned.
            SlotId = -1;
            BuildingLevelId = -1;
        }

        /**
         * The slot id on which the player wants information.
         */
        public int SlotId { get; set; }

        /**
         * The building level id.
         */
        public int BuildingLevelId { get; set; }

        /**
         * The id to the building.
         */
        public ServerEntityKey ItemId { get; set; }
    }
}
