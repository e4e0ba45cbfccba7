/*
 * Holds one context-definition state read from XML: a state string, a buttonId and an assetName,
 * each taken from an attribute. With no constructor defaults, missing strings are null and a
 * missing buttonId is 0.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class ContextdefinitionstateItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IContextdefinitionstateItemNodeVO, IAssetNameRefVO
	{
		[XmlAttribute("state")]
		public string State
		{ get; set; }

		[XmlAttribute("buttonId")]
		public int ButtonId
		{ get; set; }

		[XmlAttribute("assetName")]
		public string AssetName
		{ get; set; }

		public ContextdefinitionstateItemXmlNodeVO() : base()
		{
		}
	}
}
