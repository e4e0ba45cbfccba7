using System;
using System.Collections.Generic;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos
{
    /// <summary>
    /// Data for the dialog that confirms building or upgrading on a slot, including costs, stats
    /// and the instant build option.
    /// </summary>
    public class ConstructionConfirmationDialogPropertiesVO : IScreenPropertiesVO
    {
        /** @see ConstructionConfirmationDialogPropertiesVO.__constructor **/
        public ConstructionConfirmationDialogPropertiesVO()
        {
            // The -1 values mark unset ids, time and cost; BuildingName, BuildingAssetName and
            // ItemId are not initialised and stay null.
            SlotId = -1;
            BuildingLevelId = -1;
            BuildingTime = -1;
            // Localize objects and lists are created up front so the view never sees null for
            // them.
            Title = new TextLocalizeVO();
            Description = new TextLocalizeVO();
            Warning = new TextLocalizeVO();
            InstantBuildCost = -1L;
            HasEnoughHardCurrencyForInstantBuild = false;
            // Both flags default to false, so nothing can be bought until the caller sets them
            // explicitly.
            CanBuild = false;
            IsUpgrade = false;
            Stats = new List<StatInfoPropertiesVO>();
            Costs = new List<CostInfoPropertiesVO>();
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
         * The name of the building.
         */
        public String BuildingName { get; set; }
        
        /**
         * The name of the building Asset in database.
         */
        public string BuildingAssetName { get; set; }

        /** 
         * The building construction time.
         */
        public int BuildingTime { get; set; }

        /** 
         * The title.
         */
        public TextLocalizeVO Title { get; set; }
        
        /** 
         * The description.
         */
        public TextLocalizeVO Description { get; set; }

        /** 
         * The warning message.
         */
        public TextLocalizeVO Warning { get; set; }
        
        /** 
         * The instant build cost.
         */
        public long InstantBuildCost { get; set; }

        /** 
         * A flag which indicates if the player has enough hard currency for the instant build.
         */
        public bool HasEnoughHardCurrencyForInstantBuild { get; set; }

        /** 
         * A flag which indicates if the player has enough resources to build or upgrade the selected building.
         */
        public bool CanBuild { get; set; }

        /** 
         * A flag which indicates if the building is gonna be constructed or upgraded.
         */
        public bool IsUpgrade { get; set; }

        /** 
         * Stats array.
         */
        public List<StatInfoPropertiesVO> Stats { get; set; }
        
        /** 
         * Costs array.
         */
        public List<CostInfoPropertiesVO> Costs { get; set; }
        
        /** 
         * The id to the building.
         */
        public ServerEntityKey ItemId { get; set; }
    }
}
