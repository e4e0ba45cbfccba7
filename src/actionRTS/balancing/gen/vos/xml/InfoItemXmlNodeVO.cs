/*
 * Holds one info entry from XML, pairing an xmlId with a double value. The value attribute is
 * parsed as an XML double, so "1.5" reads as 1.5.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class InfoItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IInfoItemNodeVO
	{
		[XmlAttribute("xmlId")]
		public int XmlId
		{ get; set; }

		[XmlAttribute("value")]
		public double Value
		{ get; set; }

		public InfoItemXmlNodeVO() : base()
		{
		}
	}
}
