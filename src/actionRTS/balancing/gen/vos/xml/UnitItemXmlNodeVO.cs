using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	/// <summary>
	/// Node vo implementing the UnitItemNodeVO for xml serialization.
	/// </summary>
	public class UnitItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IUnitItemNodeVO
	{
		/// <summary>
		/// Omitted attributes give a unit that targets "both", has no fixed height level (-1) and
		/// a one-cell, one-high footprint.
		/// </summary>
		public UnitItemXmlNodeVO()
		{
			TargetType = "both";
			FixedHeightLevel = -1;
			Columns = 1;
			Rows = 1;
			Height = 1;
			IgnoresShadowing = false;
		}

		[XmlElement("buff")]
		public List<BuffXmlNodeVO> _buffs = new List<BuffXmlNodeVO>();

		[XmlAttribute("type")]
		public string Type { get; set; }
		[XmlAttribute("targetType")]
		public string TargetType { get; set; }
		[XmlAttribute("fixedHeightLevel")]
		public int FixedHeightLevel { get; set; }
		[XmlAttribute("columns")]
		public int Columns { get; set; }
		[XmlAttribute("rows")]
		public int Rows { get; set; }
		[XmlAttribute("height")]
		public int Height { get; set; }
		[XmlAttribute("ignoresShadowing")]
		public bool IgnoresShadowing { get; set; }

		/// <summary>
		/// Copies the list on each call, so changes to the result do not reach the unit.
		/// </summary>
		[XmlIgnore]
		public List<IBuffNodeVO> Buffs { get { return _buffs.Cast<IBuffNodeVO>().ToList(); } }
	}
}
