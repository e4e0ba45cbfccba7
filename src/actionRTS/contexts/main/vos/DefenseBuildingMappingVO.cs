using com.elroria.actionRTS.entities;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// A defense building placed on a layout slot with its saved rotation.
    /// </summary>
    public class DefenseBuildingMappingVO
    {
        public int SlotId { get; set; }

        public BuildingEntity Building { get; set; }

        public int Rotation { get; set; }
    }
}
