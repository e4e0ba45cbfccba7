using System;
using System.Collections.Generic;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.main.model.playerBase;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos
{
    /// <summary>
    /// The properties view object for the collect resource screen.
    /// </summary>
    public class CollectResourcePropertiesVO : IScreenPropertiesVO
    {
        /// <summary>
        /// Returns true if the fuel storage is full.
        /// </summary>
        public bool IsFuelStorageFull
        {
            // Uses >= so an amount above capacity also counts as full; with a capacity of 0 the
            // storage always reads as full.
            get { return PlayerFuelAmount >= BaseFuelStorageCapacity; }
        }

        /// <summary>
        /// Returns true if the steel storage is full.
        /// </summary>
        public bool IsSteelStorageFull
        {
            // Same rule as fuel: amount 500 with capacity 500 or less reports full.
            get { return PlayerSteelAmount >= BaseSteelStorageCapacity; }
        }

        /// <summary>
        /// Player's fuel amount.
        /// </summary>
        public long PlayerFuelAmount { get; set; }

        /// <summary>
        /// Player's steel amount.
        /// </summary>
        public long PlayerSteelAmount { get; set; }

        /// <summary>
        /// Player's fuel storage capacity.
        /// </summary>
        public long BaseFuelStorageCapacity { get; set; }

        /// <summary>
        /// Player's steel storage capacity.
        /// </summary>
        public long BaseSteelStorageCapacity { get; set; }
        
        /// <summary>
        /// The list of all resource slots to be displayed in scene.
        /// </summary>
        public List<IPlayerBaseSlotModel> ResourceSlots = new List<IPlayerBaseSlotModel>();

        /// <summary>
        /// The percentage of remaining collectable resources after which the player should be informed.
        /// </summary>
        public Double ResourceThreshold { get; set; }
    }

}
