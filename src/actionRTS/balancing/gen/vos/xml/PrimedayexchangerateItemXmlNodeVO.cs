/*
 * Maps one exchange rate entry from balancing XML: a country code string and an int rate, both
 * read from attributes.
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
	/// Node vo implementing the PrimedayexchangerateItemNodeVO for xml serialization.
	/// </summary>
	public class PrimedayexchangerateItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IPrimedayexchangerateItemNodeVO
	{
		[XmlAttribute("countryCode")]
		public string CountryCode { get; set; }
		/// <summary>
		/// An int, so a fractional rate in the XML fails to parse; a missing attribute leaves 0.
		/// </summary>
		[XmlAttribute("exchangeRate")]
		public int ExchangeRate { get; set; }
	}
}
