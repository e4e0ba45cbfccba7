/*
 * Holds one defense-map entry read from XML, carrying only a mapId attribute, which reads as 0
 * when absent.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class DefensemapItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IDefensemapItemNodeVO
	{
		[XmlAttribute("mapId")]
		public int MapId
		{ get; set; }

		public DefensemapItemXmlNodeVO() : base()
		{
		}
	}
}
