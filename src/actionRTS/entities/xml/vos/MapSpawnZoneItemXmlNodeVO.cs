/*
 * One spawn zone with a default flag, an optional focus tile and its tiles, all exposed through
 * interfaces.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;

namespace com.elroria.actionRTS.entities.xml.vos
{
    public class MapSpawnZoneItemXmlNodeVO : IMapSpawnZoneItemNodeVO
    {
        [XmlAttribute("default")] public bool Default { get; set; }
        [XmlElement("focus")] public SpawnZoneFocusTileXmlNodeVO spawnZoneFocusTile;
        /// <summary>
        /// With no XmlArray wrapper, each repeated tiles element becomes one
        /// SpawnZoneTileXmlNodeVO, and SpawnZoneTiles copies them into a new list on every read.
        /// </summary>
        [XmlElement("tiles")] public List<SpawnZoneTileXmlNodeVO> spawnZoneTiles = new List<SpawnZoneTileXmlNodeVO>();

        [XmlIgnore]
        public List<ISpawnZoneTileVO> SpawnZoneTiles
        {
            get { return spawnZoneTiles.Cast<ISpawnZoneTileVO>().ToList(); }
        }

        [XmlIgnore]
        public ISpawnZoneFocusTileVO SpawnZoneFocusTile
        {
            get { return spawnZoneFocusTile; }
        }
    }
}
