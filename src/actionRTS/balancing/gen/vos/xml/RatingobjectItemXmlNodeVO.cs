/*
 * Maps a rating object from balancing XML: an asset name plus a footprint of columns, rows and
 * height, all read from attributes. The asset name also serves IAssetNameRefVO.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the RatingobjectItemNodeVO for xml serialization.
	/// </summary>
	public class RatingobjectItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IRatingobjectItemNodeVO, IAssetNameRefVO
	{
		public RatingobjectItemXmlNodeVO()
		{
			// Size falls back to 1 in every dimension, so a node without columns, rows or height
			// attributes reads as 1 by 1 by 1 rather than zero.
			Columns = 1;
			Rows = 1;
			Height = 1;
		}

		/// <summary>
		/// Null when the assetName attribute is absent.
		/// </summary>
		[XmlAttribute("assetName")]
		public string AssetName { get; set; }
		[XmlAttribute("columns")]
		public int Columns { get; set; }
		[XmlAttribute("rows")]
		public int Rows { get; set; }
		[XmlAttribute("height")]
		public int Height { get; set; }
	}
}
