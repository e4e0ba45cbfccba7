using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the SupporttoollevelItemNodeVO for xml serialization. Buffs, costs and
	/// tiles are repeated child elements kept in document order.
	/// </summary>
	public class SupporttoollevelItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, ISupporttoollevelItemNodeVO, IAssetNameRefVO
	{
		[XmlElement("buff")]
		public List<BuffXmlNodeVO> _buffs = new List<BuffXmlNodeVO>();

		[XmlElement("cost")]
		public List<CostXmlNodeVO> _costs = new List<CostXmlNodeVO>();

		[XmlElement("tile")]
		public List<TileItemXmlNodeVO> _tiles = new List<TileItemXmlNodeVO>();

		[XmlAttribute("supportToolId")]
		public int SupportToolId { get; set; }
		[XmlAttribute("level")]
		public int Level { get; set; }
		[XmlAttribute("assetName")]
		public string AssetName { get; set; }

		/// <summary>
		/// Each getter returns a new list, so edits to the result do not reach the level.
		/// </summary>
		[XmlIgnore]
		public List<IBuffNodeVO> Buffs { get { return _buffs.Cast<IBuffNodeVO>().ToList(); } }
		[XmlIgnore]
		public List<ICostNodeVO> Costs { get { return _costs.Cast<ICostNodeVO>().ToList(); } }
		[XmlIgnore]
		public List<ITileItemNodeVO> Tiles { get { return _tiles.Cast<ITileItemNodeVO>().ToList(); } }
	}
}
