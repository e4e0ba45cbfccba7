/*
 * Maps an XML balancing document whose top element is "root" onto one object and hands its
 * sections out as lists typed by interface. XmlSerializer fills the public underscore fields: one
 * optional versionInfo element, and one list per wrapper element, each holding repeated child
 * elements of a single node type. Each XmlIgnore property copies one backing list into a new list
 * of its interface type on every read, so callers can't add to or remove from the deserialized
 * lists through it. GetAllItemNodeVOs joins every list except the id masks into one flat list in a
 * fixed order. The getters read whatever the fields hold at call time, so they reflect a document
 * only once deserialization has finished.
 */
using com.elroria.actionRTS.entities.xml.vos;
using com.elroria.gameEntity.vos.balancing;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.gameEntity.vos.balancing.masks;

namespace com.elroria.actionRTS.balancing.gen.vos.xml
{
    /// <summary>
    /// XmlRoot binds this class to a top element named "root"; XmlSerializer rejects input with any
    /// other top element name instead of returning an empty object.
    /// </summary>
    [XmlRoot("root")]
   public class ItemsXmlVO : IItemsVO
   {
		/// <summary>
		/// Has no initializer, so it stays null when the document carries no versionInfo element,
		/// and VersionInfo passes that null on unchanged.
		/// </summary>
		[XmlElement("versionInfo")]
		public VersionInfoXmlVO _versionInfo;

		/// <summary>
		/// Each list pairs XmlArray, the name of the wrapper element, with XmlArrayItem, the name
		/// of each repeated child, so idmasks holding three idmask children becomes three entries.
		/// The fields are public because XmlSerializer only reads and writes public members. The id
		/// masks are exposed through Idmasks, but this is the one list that GetAllItemNodeVOs
		/// leaves out.
		/// </summary>
		[XmlArray("idmasks")]
		[XmlArrayItem("idmask")]
		public List<MaskItemXmlNodeVO> _idmasks = new List<MaskItemXmlNodeVO>();

		/// <summary>
		/// This list and every list below start empty through their initializers, so a fresh
		/// instance has zero entries rather than null. Renaming either attribute string changes
		/// which XML elements are read into the list.
		/// </summary>
		[XmlArray("properties")]
		[XmlArrayItem("property")]
		public List<PropertyItemXmlNodeVO> _properties = new List<PropertyItemXmlNodeVO>();

		/// <summary>
		/// Entries land in each list in document order, and GetAllItemNodeVOs keeps that order
		/// within each type's block of its result.
		/// </summary>
		[XmlArray("units")]
		[XmlArrayItem("unit")]
		public List<UnitItemXmlNodeVO> _units = new List<UnitItemXmlNodeVO>();

		[XmlArray("unitlevels")]
		[XmlArrayItem("unitlevel")]
		public List<UnitlevelItemXmlNodeVO> _unitlevels = new List<UnitlevelItemXmlNodeVO>();

		[XmlArray("buildings")]
		[XmlArrayItem("building")]
		public List<BuildingItemXmlNodeVO> _buildings = new List<BuildingItemXmlNodeVO>();

		[XmlArray("buildinglevels")]
		[XmlArrayItem("buildinglevel")]
		public List<BuildinglevelItemXmlNodeVO> _buildinglevels = new List<BuildinglevelItemXmlNodeVO>();

		[XmlArray("blockers")]
		[XmlArrayItem("blocker")]
		public List<BlockerItemXmlNodeVO> _blockers = new List<BlockerItemXmlNodeVO>();

		[XmlArray("decorations")]
		[XmlArrayItem("decoration")]
		public List<DecorationItemXmlNodeVO> _decorations = new List<DecorationItemXmlNodeVO>();

		[XmlArray("ratingobjects")]
		[XmlArrayItem("ratingobject")]
		public List<RatingobjectItemXmlNodeVO> _ratingobjects = new List<RatingobjectItemXmlNodeVO>();

		[XmlArray("supporttools")]
		[XmlArrayItem("supporttool")]
		public List<SupporttoolItemXmlNodeVO> _supporttools = new List<SupporttoolItemXmlNodeVO>();

		[XmlArray("supporttoollevels")]
		[XmlArrayItem("supporttoollevel")]
		public List<SupporttoollevelItemXmlNodeVO> _supporttoollevels = new List<SupporttoollevelItemXmlNodeVO>();

		[XmlArray("players")]
		[XmlArrayItem("player")]
		public List<PlayerItemXmlNodeVO> _players = new List<PlayerItemXmlNodeVO>();

		[XmlArray("playerlevels")]
		[XmlArrayItem("playerlevel")]
		public List<PlayerlevelItemXmlNodeVO> _playerlevels = new List<PlayerlevelItemXmlNodeVO>();

		[XmlArray("sagamapchapters")]
		[XmlArrayItem("sagamapchapter")]
		public List<SagamapchapterItemXmlNodeVO> _sagamapchapters = new List<SagamapchapterItemXmlNodeVO>();

		[XmlArray("sagamaplevels")]
		[XmlArrayItem("sagamaplevel")]
		public List<SagamaplevelItemXmlNodeVO> _sagamaplevels = new List<SagamaplevelItemXmlNodeVO>();

		[XmlArray("lootboxes")]
		[XmlArrayItem("lootbox")]
		public List<LootboxItemXmlNodeVO> _lootboxes = new List<LootboxItemXmlNodeVO>();

		[XmlArray("consumables")]
		[XmlArrayItem("consumable")]
		public List<ConsumableItemXmlNodeVO> _consumables = new List<ConsumableItemXmlNodeVO>();

		[XmlArray("consumablelevels")]
		[XmlArrayItem("consumablelevel")]
		public List<ConsumablelevelItemXmlNodeVO> _consumablelevels = new List<ConsumablelevelItemXmlNodeVO>();

		[XmlArray("playerbaseslots")]
		[XmlArrayItem("playerbaseslot")]
		public List<PlayerbaseslotItemXmlNodeVO> _playerbaseslots = new List<PlayerbaseslotItemXmlNodeVO>();

		[XmlArray("contextmenubuttons")]
		[XmlArrayItem("contextmenubutton")]
		public List<ContextmenubuttonItemXmlNodeVO> _contextmenubuttons = new List<ContextmenubuttonItemXmlNodeVO>();

		[XmlArray("contextmenudefinitions")]
		[XmlArrayItem("contextmenudefinition")]
		public List<ContextmenudefinitionItemXmlNodeVO> _contextmenudefinitions = new List<ContextmenudefinitionItemXmlNodeVO>();

		[XmlArray("quests")]
		[XmlArrayItem("quest")]
		public List<QuestItemXmlNodeVO> _quests = new List<QuestItemXmlNodeVO>();

		[XmlArray("primedaysets")]
		[XmlArrayItem("primedayset")]
		public List<PrimedaysetItemXmlNodeVO> _primedaysets = new List<PrimedaysetItemXmlNodeVO>();

		[XmlArray("levelbrackets")]
		[XmlArrayItem("levelbracket")]
		public List<LevelbracketItemXmlNodeVO> _levelbrackets = new List<LevelbracketItemXmlNodeVO>();

		[XmlArray("defenseslots")]
		[XmlArrayItem("defenseslot")]
		public List<DefenseslotItemXmlNodeVO> _defenseslots = new List<DefenseslotItemXmlNodeVO>();

		[XmlArray("defensemaps")]
		[XmlArrayItem("defensemap")]
		public List<DefensemapItemXmlNodeVO> _defensemaps = new List<DefensemapItemXmlNodeVO>();

		[XmlArray("titles")]
		[XmlArrayItem("title")]
		public List<TitleItemXmlNodeVO> _titles = new List<TitleItemXmlNodeVO>();

		[XmlArray("events")]
		[XmlArrayItem("event")]
		public List<EventItemXmlNodeVO> _events = new List<EventItemXmlNodeVO>();

		[XmlArray("packages")]
		[XmlArrayItem("package")]
		public List<PackageItemXmlNodeVO> _packages = new List<PackageItemXmlNodeVO>();

		[XmlArray("primedayexchangerates")]
		[XmlArrayItem("primedayexchangerate")]
		public List<PrimedayexchangerateItemXmlNodeVO> _primedayexchangerates = new List<PrimedayexchangerateItemXmlNodeVO>();

		[XmlArray("pvpretentionchests")]
		[XmlArrayItem("pvpretentionchest")]
		public List<PvpretentionchestItemXmlNodeVO> _pvpretentionchests = new List<PvpretentionchestItemXmlNodeVO>();

		[XmlArray("pointeventconditions")]
		[XmlArrayItem("pointeventcondition")]
		public List<PointeventconditionItemXmlNodeVO> _pointeventconditions = new List<PointeventconditionItemXmlNodeVO>();

		[XmlArray("pointeventbrackets")]
		[XmlArrayItem("pointeventbracket")]
		public List<PointeventbracketItemXmlNodeVO> _pointeventbrackets = new List<PointeventbracketItemXmlNodeVO>();

		[XmlArray("allianceranks")]
		[XmlArrayItem("alliancerank")]
		public List<AlliancerankItemXmlNodeVO> _allianceranks = new List<AlliancerankItemXmlNodeVO>();

		[XmlArray("alliancerights")]
		[XmlArrayItem("allianceright")]
		public List<AlliancerightItemXmlNodeVO> _alliancerights = new List<AlliancerightItemXmlNodeVO>();

		/// <summary>
		/// Last of the serialized lists. A new section needs its own field here, a getter below
		/// and, if it should appear in the flat list, a loop in GetAllItemNodeVOs, because
		/// GetAllItemNodeVOs names each field by hand.
		/// </summary>
		[XmlArray("languages")]
		[XmlArrayItem("language")]
		public List<LanguageItemXmlNodeVO> _languages = new List<LanguageItemXmlNodeVO>();

		/// <summary>
		/// Unlike the list getters, hands back the stored object itself, or null when no
		/// versionInfo element was deserialized.
		/// </summary>
		[XmlIgnore]
		public IVersionInfoVO VersionInfo
		{ get { return _versionInfo; } }

		/// <summary>
		/// Cast followed by ToList builds a new List on every read. Adding or removing through the
		/// result leaves _idmasks untouched, and a call inside a loop allocates a fresh list on
		/// each pass.
		/// </summary>
		[XmlIgnore]
		public List<IMaskItemNodeVO> Idmasks
		{ get { return _idmasks.Cast<IMaskItemNodeVO>().ToList(); } }

		/// <summary>
		/// Every getter below follows the same copy pattern, so a caller that only reads should
		/// keep one result instead of reading the property on each access.
		/// </summary>
		[XmlIgnore]
		public List<IPropertyItemNodeVO> Properties
		{ get { return _properties.Cast<IPropertyItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IUnitItemNodeVO> Units
		{ get { return _units.Cast<IUnitItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IUnitlevelItemNodeVO> Unitlevels
		{ get { return _unitlevels.Cast<IUnitlevelItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IBuildingItemNodeVO> Buildings
		{ get { return _buildings.Cast<IBuildingItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IBuildinglevelItemNodeVO> Buildinglevels
		{ get { return _buildinglevels.Cast<IBuildinglevelItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IBlockerItemNodeVO> Blockers
		{ get { return _blockers.Cast<IBlockerItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IDecorationItemNodeVO> Decorations
		{ get { return _decorations.Cast<IDecorationItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IRatingobjectItemNodeVO> Ratingobjects
		{ get { return _ratingobjects.Cast<IRatingobjectItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<ISupporttoolItemNodeVO> Supporttools
		{ get { return _supporttools.Cast<ISupporttoolItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<ISupporttoollevelItemNodeVO> Supporttoollevels
		{ get { return _supporttoollevels.Cast<ISupporttoollevelItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IPlayerItemNodeVO> Players
		{ get { return _players.Cast<IPlayerItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IPlayerlevelItemNodeVO> Playerlevels
		{ get { return _playerlevels.Cast<IPlayerlevelItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<ISagamapchapterItemNodeVO> Sagamapchapters
		{ get { return _sagamapchapters.Cast<ISagamapchapterItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<ISagamaplevelItemNodeVO> Sagamaplevels
		{ get { return _sagamaplevels.Cast<ISagamaplevelItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<ILootboxItemNodeVO> Lootboxes
		{ get { return _lootboxes.Cast<ILootboxItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IConsumableItemNodeVO> Consumables
		{ get { return _consumables.Cast<IConsumableItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IConsumablelevelItemNodeVO> Consumablelevels
		{ get { return _consumablelevels.Cast<IConsumablelevelItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IPlayerbaseslotItemNodeVO> Playerbaseslots
		{ get { return _playerbaseslots.Cast<IPlayerbaseslotItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IContextmenubuttonItemNodeVO> Contextmenubuttons
		{ get { return _contextmenubuttons.Cast<IContextmenubuttonItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IContextmenudefinitionItemNodeVO> Contextmenudefinitions
		{ get { return _contextmenudefinitions.Cast<IContextmenudefinitionItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IQuestItemNodeVO> Quests
		{ get { return _quests.Cast<IQuestItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IPrimedaysetItemNodeVO> Primedaysets
		{ get { return _primedaysets.Cast<IPrimedaysetItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<ILevelbracketItemNodeVO> Levelbrackets
		{ get { return _levelbrackets.Cast<ILevelbracketItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IDefenseslotItemNodeVO> Defenseslots
		{ get { return _defenseslots.Cast<IDefenseslotItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IDefensemapItemNodeVO> Defensemaps
		{ get { return _defensemaps.Cast<IDefensemapItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<ITitleItemNodeVO> Titles
		{ get { return _titles.Cast<ITitleItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IEventItemNodeVO> Events
		{ get { return _events.Cast<IEventItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IPackageItemNodeVO> Packages
		{ get { return _packages.Cast<IPackageItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IPrimedayexchangerateItemNodeVO> Primedayexchangerates
		{ get { return _primedayexchangerates.Cast<IPrimedayexchangerateItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IPvpretentionchestItemNodeVO> Pvpretentionchests
		{ get { return _pvpretentionchests.Cast<IPvpretentionchestItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IPointeventconditionItemNodeVO> Pointeventconditions
		{ get { return _pointeventconditions.Cast<IPointeventconditionItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IPointeventbracketItemNodeVO> Pointeventbrackets
		{ get { return _pointeventbrackets.Cast<IPointeventbracketItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IAlliancerankItemNodeVO> Allianceranks
		{ get { return _allianceranks.Cast<IAlliancerankItemNodeVO>().ToList(); } }

		[XmlIgnore]
		public List<IAlliancerightItemNodeVO> Alliancerights
		{ get { return _alliancerights.Cast<IAlliancerightItemNodeVO>().ToList(); } }

		/// <summary>
		/// Copies _languages like the others; when that list is empty it returns a new empty list.
		/// </summary>
		[XmlIgnore]
		public List<ILanguageItemNodeVO> Languages
		{ get { return _languages.Cast<ILanguageItemNodeVO>().ToList(); } }

		/// <summary>
		/// Builds one flat list of the deserialized nodes as IItemNodeVO, block by block in a fixed
		/// sequence: properties, units, unitlevels, buildings and so on through languages. Idmasks
		/// and versionInfo are not included. For example, 2 properties and 3 units put the
		/// properties at indexes 0 and 1 and the units at 2 to 4, and the next type starts at 5.
		/// The result is a new list on each call, so adding to or removing from it doesn't touch
		/// the fields.
		/// </summary>
		public IList<IItemNodeVO> GetAllItemNodeVOs()
		{
			// A plain List; each Add below compiles only because each node type converts to
			// IItemNodeVO.
			var list = new List<IItemNodeVO>();

			// Indexed loops read straight from the backing fields and skip the Cast copies that
			// the properties make. An empty section adds nothing, so the next type's block starts
			// where the previous one ended.
			for (var i = 0; i < _properties.Count; i++)
			{
				list.Add(_properties[i]);
			}

			for (var i = 0; i < _units.Count; i++)
			{
				list.Add(_units[i]);
			}

			for (var i = 0; i < _unitlevels.Count; i++)
			{
				list.Add(_unitlevels[i]);
			}

			for (var i = 0; i < _buildings.Count; i++)
			{
				list.Add(_buildings[i]);
			}

			for (var i = 0; i < _buildinglevels.Count; i++)
			{
				list.Add(_buildinglevels[i]);
			}

			for (var i = 0; i < _blockers.Count; i++)
			{
				list.Add(_blockers[i]);
			}

			for (var i = 0; i < _decorations.Count; i++)
			{
				list.Add(_decorations[i]);
			}

			for (var i = 0; i < _ratingobjects.Count; i++)
			{
				list.Add(_ratingobjects[i]);
			}

			for (var i = 0; i < _supporttools.Count; i++)
			{
				list.Add(_supporttools[i]);
			}

			for (var i = 0; i < _supporttoollevels.Count; i++)
			{
				list.Add(_supporttoollevels[i]);
			}

			for (var i = 0; i < _players.Count; i++)
			{
				list.Add(_players[i]);
			}

			for (var i = 0; i < _playerlevels.Count; i++)
			{
				list.Add(_playerlevels[i]);
			}

			for (var i = 0; i < _sagamapchapters.Count; i++)
			{
				list.Add(_sagamapchapters[i]);
			}

			for (var i = 0; i < _sagamaplevels.Count; i++)
			{
				list.Add(_sagamaplevels[i]);
			}

			for (var i = 0; i < _lootboxes.Count; i++)
			{
				list.Add(_lootboxes[i]);
			}

			for (var i = 0; i < _consumables.Count; i++)
			{
				list.Add(_consumables[i]);
			}

			for (var i = 0; i < _consumablelevels.Count; i++)
			{
				list.Add(_consumablelevels[i]);
			}

			for (var i = 0; i < _playerbaseslots.Count; i++)
			{
				list.Add(_playerbaseslots[i]);
			}

			for (var i = 0; i < _contextmenubuttons.Count; i++)
			{
				list.Add(_contextmenubuttons[i]);
			}

			for (var i = 0; i < _contextmenudefinitions.Count; i++)
			{
				list.Add(_contextmenudefinitions[i]);
			}

			for (var i = 0; i < _quests.Count; i++)
			{
				list.Add(_quests[i]);
			}

			for (var i = 0; i < _primedaysets.Count; i++)
			{
				list.Add(_primedaysets[i]);
			}

			for (var i = 0; i < _levelbrackets.Count; i++)
			{
				list.Add(_levelbrackets[i]);
			}

			for (var i = 0; i < _defenseslots.Count; i++)
			{
				list.Add(_defenseslots[i]);
			}

			for (var i = 0; i < _defensemaps.Count; i++)
			{
				list.Add(_defensemaps[i]);
			}

			for (var i = 0; i < _titles.Count; i++)
			{
				list.Add(_titles[i]);
			}

			for (var i = 0; i < _events.Count; i++)
			{
				list.Add(_events[i]);
			}

			for (var i = 0; i < _packages.Count; i++)
			{
				list.Add(_packages[i]);
			}

			for (var i = 0; i < _primedayexchangerates.Count; i++)
			{
				list.Add(_primedayexchangerates[i]);
			}

			for (var i = 0; i < _pvpretentionchests.Count; i++)
			{
				list.Add(_pvpretentionchests[i]);
			}

			for (var i = 0; i < _pointeventconditions.Count; i++)
			{
				list.Add(_pointeventconditions[i]);
			}

			for (var i = 0; i < _pointeventbrackets.Count; i++)
			{
				list.Add(_pointeventbrackets[i]);
			}

			for (var i = 0; i < _allianceranks.Count; i++)
			{
				list.Add(_allianceranks[i]);
			}

			for (var i = 0; i < _alliancerights.Count; i++)
			{
				list.Add(_alliancerights[i]);
			}

			// Languages come last and fill the tail of the result; a type appended after this loop
			// leaves every earlier index unchanged.
			for (var i = 0; i < _languages.Count; i++)
			{
				list.Add(_languages[i]);
			}

			// The count equals the sum of the list counts above. Duplicate entries, within one
			// type or across types, are all kept, since nothing here compares them.
			return list;
		}

    }
}
