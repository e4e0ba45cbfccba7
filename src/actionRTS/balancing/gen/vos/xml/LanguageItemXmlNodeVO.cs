/*
 * Maps one language item node from balancing XML onto an object the serializer fills, and exposes
 * its extra language code attribute through ILanguageItemNodeVO.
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
	/// Node vo implementing the LanguageItemNodeVO for xml serialization.
	/// </summary>
	public class LanguageItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, ILanguageItemNodeVO
	{
		/// <summary>
		/// Read from the languageCodeISO attribute; it stays null when the attribute is absent.
		/// </summary>
		[XmlAttribute("languageCodeISO")]
		public string LanguageCodeISO { get; set; }
	}
}
