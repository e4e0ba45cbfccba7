using System.Collections.Generic;
using com.elroria.actionRTS.entities;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// The saved defense layout as the server sent it: which map, the gate, and what stands on
    /// which slot.
    /// </summary>
    public class DefenseLayoutMappingsVO
    {
        public int MapId { get; set; }

        public BuildingEntity Gate { get; set; }

        public List<DefenseBuildingMappingVO> Buildings { get; set; }

        public List<DefenseRatingObjMappingVO> RatingObjects { get; set; }
    }
}
