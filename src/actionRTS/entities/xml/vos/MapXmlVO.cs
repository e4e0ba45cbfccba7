/*
 * Maps a `<map>` XML document onto a value object for the map interfaces. XmlSerializer fills the
 * public fields from child elements and fills the int and string properties from attributes of the
 * root element. The XmlIgnore properties hand those same fields out as interface-typed views.
 * FileName is not part of the XML and has to be set by whoever loads the file. The list views copy
 * the stored items into a new list on every read, so callers can reorder or trim a result without
 * touching the deserialized data.
 */
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.gameEntity.vos.balancing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace com.elroria.actionRTS.entities.xml.vos
{
    [XmlRoot("map")]
    public class MapXmlVO : IMapBaseVO, IMapVO
    {
        /// <summary>
        /// Excluded from serialization, so it stays null unless assigned after loading.
        /// </summary>
        [XmlIgnore]
        public string FileName;
        [XmlElement("versionInfo")]
        public VersionInfoXmlVO _versionInfo;
        [XmlElement("conditions")]
        public MapConditionsXmlNodeVO _conditions;
        [XmlElement("terrain")]
        public MapTerrainXmlNodeVO _terrain;
        /// <summary>
        /// Each collection reads a wrapper element holding repeated children, for example
        /// `&lt;blockers&gt;&lt;blocker/&gt;&lt;blocker/&gt;&lt;/blockers&gt;`; the initializer
        /// leaves an empty list when the wrapper is absent.
        /// </summary>
        [XmlArray("blockers"), XmlArrayItem("blocker")]
        public List<MapBlockerItemXmlNodeVO> _blockers = new List<MapBlockerItemXmlNodeVO>();
        [XmlArray("buildings"), XmlArrayItem("building")]
        public List<MapBuildingItemXmlNodeVO> _buildings = new List<MapBuildingItemXmlNodeVO>();
        [XmlArray("decorations"), XmlArrayItem("decoration")]
        public List<MapDecorationItemXmlNodeVO> _decorations = new List<MapDecorationItemXmlNodeVO>();
        [XmlArray("ratingobjects"), XmlArrayItem("ratingobject")]
        public List<MapRatingObjectItemXmlNodeVO> _ratingObjects = new List<MapRatingObjectItemXmlNodeVO>();
        [XmlArray("spawnzones"), XmlArrayItem("spawnzone")]
        public List<MapSpawnZoneItemXmlNodeVO> _spawnZones = new List<MapSpawnZoneItemXmlNodeVO>();
        [XmlArray("units"), XmlArrayItem("unit")]
        public List<MapUnitItemXmlNodeVO> _units = new List<MapUnitItemXmlNodeVO>();

        [XmlAttribute("id")]
        public int Id { get; set; }
        [XmlAttribute("name")]
        public string Name { get; set; }
        [XmlAttribute("rows")]
        public int Rows { get; set; }
        [XmlAttribute("columns")]
        public int Columns { get; set; }
        [XmlAttribute("type")]
        public string Type { get; set; }
        [XmlAttribute("allowedUnitAmount")]
        public int AllowedUnitAmount { get; set; }
        /// <summary>
        /// The single-node views return the stored field itself, so they are null when the matching
        /// element was missing from the XML.
        /// </summary>
        [XmlIgnore]
        public IVersionInfoVO VersionInfo { get { return _versionInfo; } }
        [XmlIgnore]
        public IMapConditionsNodeVO Conditions { get { return _conditions; } }
        [XmlIgnore]
        public IMapTerrainNodeVO Terrain { get { return _terrain; } }
        /// <summary>
        /// Builds a fresh list on each access, so a loop that reads this property repeatedly pays
        /// for a copy every time.
        /// </summary>
        [XmlIgnore]
        public List<IMapBlockerItemNodeVO> Blockers { get { return _blockers.Cast<IMapBlockerItemNodeVO>().ToList(); } }
        [XmlIgnore]
        public List<IMapBuildingItemNodeVO> Buildings { get { return _buildings.Cast<IMapBuildingItemNodeVO>().ToList(); } }
        [XmlIgnore]
        public List<IMapDecorationItemNodeVO> Decorations { get { return _decorations.Cast<IMapDecorationItemNodeVO>().ToList(); } }
        [XmlIgnore]
        public List<IMapRatingObjectItemNodeVO> RatingObjects { get { return _ratingObjects.Cast<IMapRatingObjectItemNodeVO>().ToList(); } }
        [XmlIgnore]
        public List<IMapSpawnZoneItemNodeVO> SpawnZones { get { return _spawnZones.Cast<IMapSpawnZoneItemNodeVO>().ToList(); } }
        [XmlIgnore]
        public List<IMapUnitItemNodeVO> Units { get { return _units.Cast<IMapUnitItemNodeVO>().ToList(); } }
    }
}
