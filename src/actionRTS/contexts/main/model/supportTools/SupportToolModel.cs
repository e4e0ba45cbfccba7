/*
 * Plain data for one support tool level: identity and level naming, damage, cost, the building IDs
 * listed as unaffected, the grid tiles it affects and its asset name.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.main.model.supportTools
{
    public class SupportToolModel : ISupportToolModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int LevelId { get; set; }
        public string LevelName { get; set; }
        public int Level { get; set; }
        public float Damage { get; set; }
        public long Cost { get; set; }
        public List<int> UnaffectedBuildingId { get; set; }
        public List<GridIndex> AffectedTiles { get; set; }
        public string AssetName { get; set; }
    }
}
