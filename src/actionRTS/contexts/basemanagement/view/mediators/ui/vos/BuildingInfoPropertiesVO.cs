using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos
{
    /// <summary>
    /// Display data for one building entry; the constructor fills placeholder values so a dialog
    /// can render before real data is assigned.
    /// </summary>
    public class BuildingInfoPropertiesVO : IScreenPropertiesVO
    {
        /** @see BuildingInfoPropertiesVO.__constructor **/
        public BuildingInfoPropertiesVO()
        {
            // -1 marks "no building level chosen"; real database ids are expected to be
            // non-negative.
            BuildingLevelId = -1;
            Name = "Unknown";
            Description = "Unknown";
            IsUnlocked = false;

            RequiredPlayerLevel = -1;
            // Count is left at its default of 0, so a fresh entry reads as zero built out of zero
            // allowed.
            MaxCount = 0;

            AssetName = "Unknown";
        }

        /** 
         * The BuildingLevelID db ID.
         */
        public int BuildingLevelId { get; set; }

        /** 
         * Name of the building gui element.
         */
        public string Name { get; set; }

        /** 
         * Description of the building gui element.
         */
        public string Description { get; set; }

        /** 
         * The player level needed in order to build the building.
         */
        public int RequiredPlayerLevel { get; set; }

        /** 
         * If this building is unlocked.
         */
        public bool IsUnlocked { get; set; }

        /**
         * The number which expresses how often we can build this particular building.
         */
        public int MaxCount { get; set; }

        /**
         * The number which expresses how many we already build.
         */
        public int Count { get; set; }
        
        /**
         * The name of the building Asset in database.
         */
        public string AssetName { get; set; }
    }
}
