/*
 * Holds one context-menu button read from XML by XmlSerializer, with the type, position, assetName
 * and keepOpen attributes mapped to properties.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class ContextmenubuttonItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IContextmenubuttonItemNodeVO, IAssetNameRefVO
	{
		[XmlAttribute("type")]
		public string Type
		{ get; set; }

		[XmlAttribute("position")]
		public int Position
		{ get; set; }

		[XmlAttribute("assetName")]
		public string AssetName
		{ get; set; }

		[XmlAttribute("keepOpen")]
		public bool KeepOpen
		{ get; set; }

		public ContextmenubuttonItemXmlNodeVO() : base()
		{
			// An absent keepOpen attribute leaves this false, and only an explicit "true" or "1"
			// sets it.
			KeepOpen = false;
		}
	}
}
