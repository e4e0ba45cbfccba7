/*
 * Root object for a defense map XML document, whose root element must be named defense.
 * XmlSerializer fills the concrete, typed fields, and the XmlIgnore properties expose them through
 * the IDefenseMapVO interfaces, because members typed as interfaces cannot be deserialized. If a
 * nested element is missing from the file, Terrain, VersionInfo or Conditions is null, while the
 * two lists stay empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing;

namespace com.elroria.actionRTS.entities.xml.vos
{
    [XmlRoot("defense")]
    public class DefenseMapXmlVO : IDefenseMapVO
    {
        /// <summary>
        /// Not read from the XML; it stays null unless the loading code sets it after
        /// deserialisation.
        /// </summary>
        [XmlIgnore]
        public string FileName { get; set; }

        [XmlAttribute("id")] public int Id { get; set; }
        [XmlAttribute("rows")] public int Rows { get; set; }
        [XmlAttribute("columns")] public int Columns { get; set; }
        [XmlAttribute("name")] public string Name { get; set; }
        [XmlAttribute("type")] public string Type { get; set; }
        [XmlAttribute("allowedUnitType")] public string AllowedUnitType { get; set; }

        [XmlElement("terrain")] public MapTerrainXmlNodeVO TerrainXmlVo;
        [XmlElement("versionInfo")] public VersionInfoXmlVO VersionInfoXmlVo;
        [XmlElement("conditions")] public MapConditionsXmlNodeVO ConditionsXmlNodeVo;

        /// <summary>
        /// Reads the spawnzone children of a spawnzones wrapper element.
        /// </summary>
        [XmlArray("spawnzones"), XmlArrayItem("spawnzone")]
        public List<MapSpawnZoneItemXmlNodeVO> SpawnZonesItemXmlNodeVos = new List<MapSpawnZoneItemXmlNodeVO>();

        [XmlArray("defenseslots"), XmlArrayItem("defenseslot")]
        public List<DefenseSlotItemXmlNodeVO> DefenseslotItemXmlNodeVos = new List<DefenseSlotItemXmlNodeVO>();


        [XmlIgnore]
        public IMapTerrainNodeVO Terrain
        {
            get { return TerrainXmlVo; }
        }

        [XmlIgnore]
        public IVersionInfoVO VersionInfo
        {
            get { return VersionInfoXmlVo; }
        }

        [XmlIgnore]
        public IMapConditionsNodeVO Conditions
        {
            get { return ConditionsXmlNodeVo; }
        }

        [XmlIgnore]
        public List<IMapSpawnZoneItemNodeVO> SpawnZones
        {
            // Builds a new list on every call, so adding to the returned list leaves
            // SpawnZonesItemXmlNodeVos unchanged; make edits on the backing field.
            get { return SpawnZonesItemXmlNodeVos.Cast<IMapSpawnZoneItemNodeVO>().ToList(); }
        }

        [XmlIgnore]
        public List<IDefenseSlotItemNodeVO> DefenseSlots
        {
            get { return DefenseslotItemXmlNodeVos.Cast<IDefenseSlotItemNodeVO>().ToList(); }
        }
    }
}
