/*
 * Describes one reward read from balancing XML: an id, a type, an amount, an inventory limit mode,
 * a random weight and a special flag, all from attributes. The constructor sets fallbacks for the
 * type, the limit and the flag.
 */
using System;
using System.Xml.Serialization;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the RewardItemNodeVO for xml serialization.
	/// </summary>
	public class RewardItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IRewardItemNodeVO
	{
		public RewardItemXmlNodeVO()
		{
			// The serializer keeps these strings when type or inventoryLimit is left out of a
			// reward element.
			Type = "default";
			InventoryLimit = "soft";
			Special = false;
		}

		[XmlAttribute("xmlId")]
		public int XmlId { get; set; }
		[XmlAttribute("type")]
		public string Type { get; set; }
		/// <summary>
		/// A long, so amounts beyond the int range still parse; an absent value means 0.
		/// </summary>
		[XmlAttribute("value")]
		public long Value { get; set; }
		[XmlAttribute("inventoryLimit")]
		public string InventoryLimit { get; set; }
		/// <summary>
		/// There is no fallback, so a missing randomWeight reads 0.
		/// </summary>
		[XmlAttribute("randomWeight")]
		public int RandomWeight { get; set; }
		[XmlAttribute("special")]
		public bool Special { get; set; }
	}
}
