/*
 * Plain data for one base slot: its ID, type, unlock state and level requirement, plus the
 * building placed in it.
 */
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.main.model.playerBase.impl
{
    public class PlayerBaseSlotModel : IPlayerBaseSlotModel
    {
        public int SlotID { get; set; }
        public SlotType Type { get; set; }
        public bool Unlocked { get; set; }
        public bool CanUnlock { get; set; }
        public int RequiredLevelToUnlock { get; set; }
        public bool UserHasRequiredLevel { get; set; }
        public PlayerBaseBuildingModel building { get; set; }

        /// <summary>
        /// Read-only interface view of the settable lowercase building property.
        /// </summary>
        public IPlayerBaseBuildingModel Building
        {
            get
            {
                return building;
            }
        }
    }
}
