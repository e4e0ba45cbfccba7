/*
 * Holds one decoration entry from XML: an asset name, a random-rotation flag, a footprint size and
 * a variations count, each read from an attribute.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class DecorationItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IDecorationItemNodeVO, IAssetNameRefVO
	{
		[XmlAttribute("assetName")]
		public string AssetName
		{ get; set; }

		[XmlAttribute("randomRotation")]
		public bool RandomRotation
		{ get; set; }

		[XmlAttribute("columns")]
		public int Columns
		{ get; set; }

		[XmlAttribute("rows")]
		public int Rows
		{ get; set; }

		[XmlAttribute("height")]
		public int Height
		{ get; set; }

		[XmlAttribute("variations")]
		public int Variations
		{ get; set; }

		public DecorationItemXmlNodeVO() : base()
		{
			RandomRotation = false;
			// The footprint defaults to 1 by 1 by 1, so an element giving only rows="2" is 1
			// column, 2 rows and height 1. Variations has no default and reads 0 when absent.
			Columns = 1;
			Rows = 1;
			Height = 1;
		}
	}
}
