/*
 * Holds one defense slot from XML: a type string, a footprint that defaults to 1 by 1 by 1, and
 * alloweddefense child elements. Those elements are collected into _alloweddefenses and exposed
 * through Alloweddefenses.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class DefenseslotItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IDefenseslotItemNodeVO
	{
		[XmlElement("alloweddefense")]
		public List <AllowedDefenseItemXmlNodeVO> _alloweddefenses = new List <AllowedDefenseItemXmlNodeVO>();

		[XmlAttribute("type")]
		public string Type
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

		public DefenseslotItemXmlNodeVO() : base()
		{
			Columns = 1;
			Rows = 1;
			Height = 1;
		}

		[XmlIgnore]
		public List<IAllowedDefenseItemNodeVO> Alloweddefenses
		{
			get
			{
				// Builds a new list on each call, and its entries keep the order their
				// alloweddefense elements had in the XML.
				return _alloweddefenses.Cast <IAllowedDefenseItemNodeVO>().ToList < IAllowedDefenseItemNodeVO > ();
			}
		}
	}
}
