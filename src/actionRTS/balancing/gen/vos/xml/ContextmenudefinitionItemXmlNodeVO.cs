/*
 * Holds one context-menu definition from XML: an xmlId attribute plus any number of
 * contextdefinitionstate child elements. Each of those elements is parsed into a
 * ContextdefinitionstateItemXmlNodeVO and collected in _contextdefinitionstates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class ContextmenudefinitionItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IContextmenudefinitionItemNodeVO
	{
		[XmlElement("contextdefinitionstate")]
		public List <ContextdefinitionstateItemXmlNodeVO> _contextdefinitionstates = new List <ContextdefinitionstateItemXmlNodeVO>();

		[XmlAttribute("xmlId")]
		public int XmlId
		{ get; set; }

		public ContextmenudefinitionItemXmlNodeVO() : base()
		{
		}

		[XmlIgnore]
		public List<IContextdefinitionstateItemNodeVO> Contextdefinitionstates
		{
			get
			{
				// Copies the parsed states into a new interface-typed list on each call, keeping
				// the order in which they appeared in the document.
				return _contextdefinitionstates.Cast <IContextdefinitionstateItemNodeVO>().ToList < IContextdefinitionstateItemNodeVO > ();
			}
		}
	}
}
