/*
 * Holds one building entry read from balancing XML by XmlSerializer. Each attribute maps to a
 * property, repeated buff child elements fill _buffs, and Buffs exposes that list through
 * IBuffNodeVO. The serializer calls the parameterless constructor before reading attributes, so
 * any attribute missing from the XML keeps the constructor's value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
	public class BuildingItemXmlNodeVO : ItemXmlNodeVO, IItemNodeVO, IBuildingItemNodeVO
	{
		/// <summary>
		/// Created empty up front, so this list is not null for a building that has no buff
		/// elements.
		/// </summary>
		[XmlElement("buff")]
		public List <BuffXmlNodeVO> _buffs = new List <BuffXmlNodeVO>();

		[XmlAttribute("defenseType")]
		public string DefenseType
		{ get; set; }

		[XmlAttribute("slotType")]
		public string SlotType
		{ get; set; }

		[XmlAttribute("resourceId")]
		public int ResourceId
		{ get; set; }

		[XmlAttribute("type")]
		public string Type
		{ get; set; }

		[XmlAttribute("targetType")]
		public string TargetType
		{ get; set; }

		[XmlAttribute("maxCount")]
		public int MaxCount
		{ get; set; }

		[XmlAttribute("unlockUnitId")]
		public int UnlockUnitId
		{ get; set; }

		[XmlAttribute("stealth")]
		public bool Stealth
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

		[XmlAttribute("explodesWhenMovedOnto")]
		public bool ExplodesWhenMovedOnto
		{ get; set; }

		[XmlAttribute("demolishable")]
		public bool Demolishable
		{ get; set; }

		[XmlAttribute("ignoresShadowing")]
		public bool IgnoresShadowing
		{ get; set; }

		public BuildingItemXmlNodeVO() : base()
		{
			// A missing type attribute leaves "none" here instead of null. For example, an element
			// with only columns="2" gives Columns 2, Rows 1, Height 1.
			Type = "none";
			Stealth = false;
			Columns = 1;
			Rows = 1;
			Height = 1;
			ExplodesWhenMovedOnto = false;
			Demolishable = false;
			IgnoresShadowing = false;
		}

		[XmlIgnore]
		public List<IBuffNodeVO> Buffs
		{
			get
			{
				// Builds a new list on each call, so changes to the returned list do not reach
				// _buffs.
				return _buffs.Cast <IBuffNodeVO>().ToList < IBuffNodeVO > ();
			}
		}
	}
}
