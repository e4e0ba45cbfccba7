/*
 * Describes a support tool read from balancing XML: a logic type attribute plus two child lists
 * built from unaffectedBuilding and tile elements. Each list is exposed through an interface-typed
 * property that returns a cast copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the SupporttoolItemNodeVO for xml serialization.
	/// </summary>
	public class SupporttoolItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, ISupporttoolItemNodeVO
	{
		/// <summary>
		/// Null when logicType is absent, because there is no constructor default.
		/// </summary>
		[XmlAttribute("logicType")]
		public string LogicType { get; set; }

		/// <summary>
		/// Each unaffectedBuilding child adds one entry; the list stays empty, not null, when there
		/// are none.
		/// </summary>
		[XmlElement("unaffectedBuilding")]
		public List<UnaffectedBuildingItemXmlNodeVO> _unaffectedBuildings = new List<UnaffectedBuildingItemXmlNodeVO>();
		[XmlIgnore]
		public List<IUnaffectedBuildingItemNodeVO> UnaffectedBuildings { get { return _unaffectedBuildings.Cast<IUnaffectedBuildingItemNodeVO>().ToList(); } }

		/// <summary>
		/// Each tile child adds one entry here, kept separate from the unaffectedBuilding list by
		/// element name.
		/// </summary>
		[XmlElement("tile")]
		public List<TileItemXmlNodeVO> _tiles = new List<TileItemXmlNodeVO>();
		/// <summary>
		/// Edits to the returned list are not kept in _tiles.
		/// </summary>
		[XmlIgnore]
		public List<ITileItemNodeVO> Tiles { get { return _tiles.Cast<ITileItemNodeVO>().ToList(); } }
	}
}
