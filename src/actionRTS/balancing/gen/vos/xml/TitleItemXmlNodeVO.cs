/*
 * Lets XmlSerializer read a title element's type and requiredPvpPoints attributes into an
 * ITitleItemNodeVO.
 */
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the TitleItemNodeVO for xml serialization.
	/// </summary>
	public class TitleItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, ITitleItemNodeVO
	{
		public TitleItemXmlNodeVO()
		{
			// When the requiredPvpPoints attribute is missing, this stays 0, so the title needs no
			// points.
			RequiredPvpPoints = 0;
		}

		[XmlAttribute("type")]
		public string Type { get; set; }
		[XmlAttribute("requiredPvpPoints")]
		public int RequiredPvpPoints { get; set; }
	}
}
