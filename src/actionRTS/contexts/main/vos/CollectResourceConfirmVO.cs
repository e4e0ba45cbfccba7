/*
 * Four getters derive flags from the raw numbers alone, so a handler can tell whether anything was
 * gained and whether either storage is full without redoing the comparisons.
 */
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.network.enums;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// Result of collecting a producer: what was gained and the player's amounts and storage
    /// capacities after the collection.
    /// </summary>
    public class CollectResourceConfirmVO
    {
        public IPlayerBaseSlotModel SlotModel { get; set; }

        public ServerCommandStatus CommandStatus { get; set; }

        public long CollectedFuel { get; set; }

        public long CollectedSteel { get; set; }

        public long PlayerFuelAmount { get; set; }

        public long PlayerSteelAmount { get; set; }

        public long BaseFuelStorageCapacity { get; set; }

        public long BaseSteelStorageCapacity { get; set; }

        public bool IsFuelCollected
        {
            // Only a strictly positive amount counts, so 0 or a negative value means nothing was
            // collected.
            get { return CollectedFuel > 0; }
        }

        public bool IsSteelCollected
        {
            get { return CollectedSteel > 0; }
        }

        public bool IsFuelStorageFull
        {
            // Reaching capacity already counts as full: 500 fuel against a capacity of 500 gives
            // true.
            get { return PlayerFuelAmount >= BaseFuelStorageCapacity; }
        }

        public bool IsSteelStorageFull
        {
            get { return PlayerSteelAmount >= BaseSteelStorageCapacity; }
        }
    }
}
