/*
 * Stores a full set of balancing item definitions as a Unity ScriptableObject: one public list per
 * node kind, plus a version record. Unity serializes the public lists, while callers read them
 * through the IItemsVO interface properties. Each of those properties casts the concrete list to
 * its interface element type and returns a newly built list. The copy constructor fills every list
 * from another IItemsVO by constructing a concrete node around each source entry, kind by kind, in
 * field order. GetAllItemNodeVOs flattens every kind except the mask list into a single list of
 * IItemNodeVO.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing;
using com.elroria.gameEntity.vos.balancing.masks;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// Derives from ScriptableObject so the whole data set can be kept as an asset. Both
	/// constructors leave every list non-null, because the field initializers run before either
	/// constructor body.
	/// </summary>
	[System.Serializable]
	public class ItemsVO : ScriptableObject, IItemsVO
	{
		/// <summary>
		/// Stored directly and handed out unchanged by VersionInfo, so changes made through that
		/// property reach this object. The copy constructor replaces it with a VersionInfoVO built
		/// from the source's version record.
		/// </summary>
		public VersionInfoVO versionInfo = new VersionInfoVO();
	
		/// <summary>
		/// Each list holds the concrete node type so Unity's serializer can write it. The field
		/// order here is the order in which the copy constructor fills the lists and, from
		/// _properties on, the order in which GetAllItemNodeVOs concatenates them. A new kind needs
		/// its own field, copy loop and property in this class, plus a line in GetAllItemNodeVOs if
		/// it should appear in that result.
		/// </summary>
		public List<MaskItemNodeVO> _idmasks = new List<MaskItemNodeVO>();
		public List<PropertyItemNodeVO> _properties = new List<PropertyItemNodeVO>();
		public List<UnitItemNodeVO> _units = new List<UnitItemNodeVO>();
		public List<UnitlevelItemNodeVO> _unitlevels = new List<UnitlevelItemNodeVO>();
		public List<BuildingItemNodeVO> _buildings = new List<BuildingItemNodeVO>();
		public List<BuildinglevelItemNodeVO> _buildinglevels = new List<BuildinglevelItemNodeVO>();
		public List<BlockerItemNodeVO> _blockers = new List<BlockerItemNodeVO>();
		public List<DecorationItemNodeVO> _decorations = new List<DecorationItemNodeVO>();
		public List<RatingobjectItemNodeVO> _ratingobjects = new List<RatingobjectItemNodeVO>();
		public List<SupporttoolItemNodeVO> _supporttools = new List<SupporttoolItemNodeVO>();
		public List<SupporttoollevelItemNodeVO> _supporttoollevels = new List<SupporttoollevelItemNodeVO>();
		public List<PlayerItemNodeVO> _players = new List<PlayerItemNodeVO>();
		public List<PlayerlevelItemNodeVO> _playerlevels = new List<PlayerlevelItemNodeVO>();
		public List<SagamapchapterItemNodeVO> _sagamapchapters = new List<SagamapchapterItemNodeVO>();
		public List<SagamaplevelItemNodeVO> _sagamaplevels = new List<SagamaplevelItemNodeVO>();
		public List<LootboxItemNodeVO> _lootboxes = new List<LootboxItemNodeVO>();
		public List<ConsumableItemNodeVO> _consumables = new List<ConsumableItemNodeVO>();
		public List<ConsumablelevelItemNodeVO> _consumablelevels = new List<ConsumablelevelItemNodeVO>();
		public List<PlayerbaseslotItemNodeVO> _playerbaseslots = new List<PlayerbaseslotItemNodeVO>();
		public List<ContextmenubuttonItemNodeVO> _contextmenubuttons = new List<ContextmenubuttonItemNodeVO>();
		public List<ContextmenudefinitionItemNodeVO> _contextmenudefinitions = new List<ContextmenudefinitionItemNodeVO>();
		public List<QuestItemNodeVO> _quests = new List<QuestItemNodeVO>();
		public List<PrimedaysetItemNodeVO> _primedaysets = new List<PrimedaysetItemNodeVO>();
		public List<LevelbracketItemNodeVO> _levelbrackets = new List<LevelbracketItemNodeVO>();
		public List<DefenseslotItemNodeVO> _defenseslots = new List<DefenseslotItemNodeVO>();
		public List<DefensemapItemNodeVO> _defensemaps = new List<DefensemapItemNodeVO>();
		public List<TitleItemNodeVO> _titles = new List<TitleItemNodeVO>();
		public List<EventItemNodeVO> _events = new List<EventItemNodeVO>();
		public List<PackageItemNodeVO> _packages = new List<PackageItemNodeVO>();
		public List<PrimedayexchangerateItemNodeVO> _primedayexchangerates = new List<PrimedayexchangerateItemNodeVO>();
		public List<PvpretentionchestItemNodeVO> _pvpretentionchests = new List<PvpretentionchestItemNodeVO>();
		public List<PointeventconditionItemNodeVO> _pointeventconditions = new List<PointeventconditionItemNodeVO>();
		public List<PointeventbracketItemNodeVO> _pointeventbrackets = new List<PointeventbracketItemNodeVO>();
		public List<AlliancerankItemNodeVO> _allianceranks = new List<AlliancerankItemNodeVO>();
		public List<AlliancerightItemNodeVO> _alliancerights = new List<AlliancerightItemNodeVO>();
		public List<LanguageItemNodeVO> _languages = new List<LanguageItemNodeVO>();

		/// <summary>
		/// Leaves every list empty and versionInfo at the fresh VersionInfoVO from its field
		/// initializer.
		/// </summary>
		public ItemsVO()
		{
		}
	
		/// <summary>
		/// Builds this object from any IItemsVO by wrapping each source entry in a new concrete
		/// node of the matching type. A null original throws NullReferenceException at the first
		/// line, before any list is touched. Counts and entries are read through the source's
		/// properties. If the source is another ItemsVO, every read of original.X runs that getter
		/// and builds a fresh interface list, once for the loop test and once for the element on
		/// each pass.
		/// </summary>
		public ItemsVO( IItemsVO original )
		{
			// Replaces the default record made by the field initializer, so the copy carries the
			// source's version information rather than a blank one.
			versionInfo = new VersionInfoVO(original.VersionInfo);
			
			// Appends to the list created by the field initializer, and entries keep the source's
			// index order, so an empty source list leaves this one empty. Each source entry is
			// passed on its own to the node constructor, so a null entry reaches that constructor
			// as null.
			for (int i = 0; i < original.Idmasks.Count; i++)
			{
				_idmasks.Add(new MaskItemNodeVO(original.Idmasks[i]));
			}

			for (int i = 0; i < original.Properties.Count; i++)
			{
				_properties.Add(new PropertyItemNodeVO(original.Properties[i]));
			}

			for (int i = 0; i < original.Units.Count; i++)
			{
				_units.Add(new UnitItemNodeVO(original.Units[i]));
			}

			for (int i = 0; i < original.Unitlevels.Count; i++)
			{
				_unitlevels.Add(new UnitlevelItemNodeVO(original.Unitlevels[i]));
			}

			for (int i = 0; i < original.Buildings.Count; i++)
			{
				_buildings.Add(new BuildingItemNodeVO(original.Buildings[i]));
			}

			for (int i = 0; i < original.Buildinglevels.Count; i++)
			{
				_buildinglevels.Add(new BuildinglevelItemNodeVO(original.Buildinglevels[i]));
			}

			for (int i = 0; i < original.Blockers.Count; i++)
			{
				_blockers.Add(new BlockerItemNodeVO(original.Blockers[i]));
			}

			for (int i = 0; i < original.Decorations.Count; i++)
			{
				_decorations.Add(new DecorationItemNodeVO(original.Decorations[i]));
			}

			for (int i = 0; i < original.Ratingobjects.Count; i++)
			{
				_ratingobjects.Add(new RatingobjectItemNodeVO(original.Ratingobjects[i]));
			}

			for (int i = 0; i < original.Supporttools.Count; i++)
			{
				_supporttools.Add(new SupporttoolItemNodeVO(original.Supporttools[i]));
			}

			for (int i = 0; i < original.Supporttoollevels.Count; i++)
			{
				_supporttoollevels.Add(new SupporttoollevelItemNodeVO(original.Supporttoollevels[i]));
			}

			for (int i = 0; i < original.Players.Count; i++)
			{
				_players.Add(new PlayerItemNodeVO(original.Players[i]));
			}

			for (int i = 0; i < original.Playerlevels.Count; i++)
			{
				_playerlevels.Add(new PlayerlevelItemNodeVO(original.Playerlevels[i]));
			}

			for (int i = 0; i < original.Sagamapchapters.Count; i++)
			{
				_sagamapchapters.Add(new SagamapchapterItemNodeVO(original.Sagamapchapters[i]));
			}

			for (int i = 0; i < original.Sagamaplevels.Count; i++)
			{
				_sagamaplevels.Add(new SagamaplevelItemNodeVO(original.Sagamaplevels[i]));
			}

			for (int i = 0; i < original.Lootboxes.Count; i++)
			{
				_lootboxes.Add(new LootboxItemNodeVO(original.Lootboxes[i]));
			}

			for (int i = 0; i < original.Consumables.Count; i++)
			{
				_consumables.Add(new ConsumableItemNodeVO(original.Consumables[i]));
			}

			for (int i = 0; i < original.Consumablelevels.Count; i++)
			{
				_consumablelevels.Add(new ConsumablelevelItemNodeVO(original.Consumablelevels[i]));
			}

			for (int i = 0; i < original.Playerbaseslots.Count; i++)
			{
				_playerbaseslots.Add(new PlayerbaseslotItemNodeVO(original.Playerbaseslots[i]));
			}

			for (int i = 0; i < original.Contextmenubuttons.Count; i++)
			{
				_contextmenubuttons.Add(new ContextmenubuttonItemNodeVO(original.Contextmenubuttons[i]));
			}

			for (int i = 0; i < original.Contextmenudefinitions.Count; i++)
			{
				_contextmenudefinitions.Add(new ContextmenudefinitionItemNodeVO(original.Contextmenudefinitions[i]));
			}

			for (int i = 0; i < original.Quests.Count; i++)
			{
				_quests.Add(new QuestItemNodeVO(original.Quests[i]));
			}

			for (int i = 0; i < original.Primedaysets.Count; i++)
			{
				_primedaysets.Add(new PrimedaysetItemNodeVO(original.Primedaysets[i]));
			}

			for (int i = 0; i < original.Levelbrackets.Count; i++)
			{
				_levelbrackets.Add(new LevelbracketItemNodeVO(original.Levelbrackets[i]));
			}

			for (int i = 0; i < original.Defenseslots.Count; i++)
			{
				_defenseslots.Add(new DefenseslotItemNodeVO(original.Defenseslots[i]));
			}

			for (int i = 0; i < original.Defensemaps.Count; i++)
			{
				_defensemaps.Add(new DefensemapItemNodeVO(original.Defensemaps[i]));
			}

			for (int i = 0; i < original.Titles.Count; i++)
			{
				_titles.Add(new TitleItemNodeVO(original.Titles[i]));
			}

			for (int i = 0; i < original.Events.Count; i++)
			{
				_events.Add(new EventItemNodeVO(original.Events[i]));
			}

			for (int i = 0; i < original.Packages.Count; i++)
			{
				_packages.Add(new PackageItemNodeVO(original.Packages[i]));
			}

			for (int i = 0; i < original.Primedayexchangerates.Count; i++)
			{
				_primedayexchangerates.Add(new PrimedayexchangerateItemNodeVO(original.Primedayexchangerates[i]));
			}

			for (int i = 0; i < original.Pvpretentionchests.Count; i++)
			{
				_pvpretentionchests.Add(new PvpretentionchestItemNodeVO(original.Pvpretentionchests[i]));
			}

			for (int i = 0; i < original.Pointeventconditions.Count; i++)
			{
				_pointeventconditions.Add(new PointeventconditionItemNodeVO(original.Pointeventconditions[i]));
			}

			for (int i = 0; i < original.Pointeventbrackets.Count; i++)
			{
				_pointeventbrackets.Add(new PointeventbracketItemNodeVO(original.Pointeventbrackets[i]));
			}

			for (int i = 0; i < original.Allianceranks.Count; i++)
			{
				_allianceranks.Add(new AlliancerankItemNodeVO(original.Allianceranks[i]));
			}

			for (int i = 0; i < original.Alliancerights.Count; i++)
			{
				_alliancerights.Add(new AlliancerightItemNodeVO(original.Alliancerights[i]));
			}

			// Languages are copied last, matching their field order. Every list field, masks
			// included, gets its own loop in this constructor, unlike in GetAllItemNodeVOs.
			for (int i = 0; i < original.Languages.Count; i++)
			{
				_languages.Add(new LanguageItemNodeVO(original.Languages[i]));
			}
		}
		
		/// <summary>
		/// Returns the stored versionInfo itself, not a new record, unlike the list properties
		/// below.
		/// </summary>
		public IVersionInfoVO VersionInfo									{ get { return versionInfo; } }
														
		/// <summary>
		/// Each list property runs Cast over its backing field and materializes the result with
		/// ToList, so every read allocates a new list. Adding to or removing from that result does
		/// not change this object, but its elements are the same node instances, so editing a node
		/// does. Cast converts lazily and ToList forces it, so an element that does not implement
		/// the interface throws InvalidCastException on read, while a null entry passes through as
		/// null. Reading Count through a property therefore costs a full pass over the backing
		/// list.
		/// </summary>
		public List<IMaskItemNodeVO> Idmasks					{ get { return _idmasks.Cast<IMaskItemNodeVO>().ToList(); } }
		public List<IPropertyItemNodeVO> Properties				{ get { return _properties.Cast<IPropertyItemNodeVO>().ToList(); } }
		public List<IUnitItemNodeVO> Units						{ get { return _units.Cast<IUnitItemNodeVO>().ToList(); } }
		public List<IUnitlevelItemNodeVO> Unitlevels			{ get { return _unitlevels.Cast<IUnitlevelItemNodeVO>().ToList(); } }
		public List<IBuildingItemNodeVO> Buildings				{ get { return _buildings.Cast<IBuildingItemNodeVO>().ToList(); } }
		public List<IBuildinglevelItemNodeVO> Buildinglevels	{ get { return _buildinglevels.Cast<IBuildinglevelItemNodeVO>().ToList(); } }
		public List<IBlockerItemNodeVO> Blockers				{ get { return _blockers.Cast<IBlockerItemNodeVO>().ToList(); } }
		public List<IDecorationItemNodeVO> Decorations			{ get { return _decorations.Cast<IDecorationItemNodeVO>().ToList(); } }
		public List<IRatingobjectItemNodeVO> Ratingobjects		{ get { return _ratingobjects.Cast<IRatingobjectItemNodeVO>().ToList(); } }
		public List<ISupporttoolItemNodeVO> Supporttools		{ get { return _supporttools.Cast<ISupporttoolItemNodeVO>().ToList(); } }
		public List<ISupporttoollevelItemNodeVO> Supporttoollevels	{ get { return _supporttoollevels.Cast<ISupporttoollevelItemNodeVO>().ToList(); } }
		public List<IPlayerItemNodeVO> Players					{ get { return _players.Cast<IPlayerItemNodeVO>().ToList(); } }
		public List<IPlayerlevelItemNodeVO> Playerlevels		{ get { return _playerlevels.Cast<IPlayerlevelItemNodeVO>().ToList(); } }
		public List<ISagamapchapterItemNodeVO> Sagamapchapters	{ get { return _sagamapchapters.Cast<ISagamapchapterItemNodeVO>().ToList(); } }
		public List<ISagamaplevelItemNodeVO> Sagamaplevels		{ get { return _sagamaplevels.Cast<ISagamaplevelItemNodeVO>().ToList(); } }
		public List<ILootboxItemNodeVO> Lootboxes				{ get { return _lootboxes.Cast<ILootboxItemNodeVO>().ToList(); } }
		public List<IConsumableItemNodeVO> Consumables			{ get { return _consumables.Cast<IConsumableItemNodeVO>().ToList(); } }
		public List<IConsumablelevelItemNodeVO> Consumablelevels	{ get { return _consumablelevels.Cast<IConsumablelevelItemNodeVO>().ToList(); } }
		public List<IPlayerbaseslotItemNodeVO> Playerbaseslots	{ get { return _playerbaseslots.Cast<IPlayerbaseslotItemNodeVO>().ToList(); } }
		public List<IContextmenubuttonItemNodeVO> Contextmenubuttons	{ get { return _contextmenubuttons.Cast<IContextmenubuttonItemNodeVO>().ToList(); } }
		public List<IContextmenudefinitionItemNodeVO> Contextmenudefinitions	{ get { return _contextmenudefinitions.Cast<IContextmenudefinitionItemNodeVO>().ToList(); } }
		public List<IQuestItemNodeVO> Quests					{ get { return _quests.Cast<IQuestItemNodeVO>().ToList(); } }
		public List<IPrimedaysetItemNodeVO> Primedaysets		{ get { return _primedaysets.Cast<IPrimedaysetItemNodeVO>().ToList(); } }
		public List<ILevelbracketItemNodeVO> Levelbrackets		{ get { return _levelbrackets.Cast<ILevelbracketItemNodeVO>().ToList(); } }
		public List<IDefenseslotItemNodeVO> Defenseslots		{ get { return _defenseslots.Cast<IDefenseslotItemNodeVO>().ToList(); } }
		public List<IDefensemapItemNodeVO> Defensemaps			{ get { return _defensemaps.Cast<IDefensemapItemNodeVO>().ToList(); } }
		public List<ITitleItemNodeVO> Titles					{ get { return _titles.Cast<ITitleItemNodeVO>().ToList(); } }
		public List<IEventItemNodeVO> Events					{ get { return _events.Cast<IEventItemNodeVO>().ToList(); } }
		public List<IPackageItemNodeVO> Packages				{ get { return _packages.Cast<IPackageItemNodeVO>().ToList(); } }
		public List<IPrimedayexchangerateItemNodeVO> Primedayexchangerates	{ get { return _primedayexchangerates.Cast<IPrimedayexchangerateItemNodeVO>().ToList(); } }
		public List<IPvpretentionchestItemNodeVO> Pvpretentionchests	{ get { return _pvpretentionchests.Cast<IPvpretentionchestItemNodeVO>().ToList(); } }
		public List<IPointeventconditionItemNodeVO> Pointeventconditions	{ get { return _pointeventconditions.Cast<IPointeventconditionItemNodeVO>().ToList(); } }
		public List<IPointeventbracketItemNodeVO> Pointeventbrackets	{ get { return _pointeventbrackets.Cast<IPointeventbracketItemNodeVO>().ToList(); } }
		public List<IAlliancerankItemNodeVO> Allianceranks		{ get { return _allianceranks.Cast<IAlliancerankItemNodeVO>().ToList(); } }
		public List<IAlliancerightItemNodeVO> Alliancerights	{ get { return _alliancerights.Cast<IAlliancerightItemNodeVO>().ToList(); } }
		/// <summary>
		/// Last of the list properties; like the others, it returns an independent list over shared
		/// node instances.
		/// </summary>
		public List<ILanguageItemNodeVO> Languages				{ get { return _languages.Cast<ILanguageItemNodeVO>().ToList(); } }

		/// <summary>
		/// Collects nodes of every kind from _properties through _languages into one list typed as
		/// IItemNodeVO, appending each kind's entries in field order. _idmasks is not read, so mask
		/// nodes never appear in the result. Node instances are shared, not copied, and a new list
		/// is built on each call. Example: with two properties, one unit and every other list
		/// empty, the result is [property 0, property 1, unit 0].
		/// </summary>
		public IList<IItemNodeVO> GetAllItemNodeVOs()
		{
			// A fresh List behind the IList type, so callers may add or remove entries without
			// touching the backing fields.
			IList<IItemNodeVO> itemNodes = new List<IItemNodeVO>();

			// The explicit cast to IItemNodeVO is checked at run time. A node type that does not
			// implement it throws InvalidCastException here as soon as its list has an entry,
			// while a null entry is added as null.
			for (int i = 0; i < _properties.Count; i++)	{ itemNodes.Add((IItemNodeVO)_properties[i]); }
			for (int i = 0; i < _units.Count; i++)	{ itemNodes.Add((IItemNodeVO)_units[i]); }
			for (int i = 0; i < _unitlevels.Count; i++)	{ itemNodes.Add((IItemNodeVO)_unitlevels[i]); }
			for (int i = 0; i < _buildings.Count; i++)	{ itemNodes.Add((IItemNodeVO)_buildings[i]); }
			for (int i = 0; i < _buildinglevels.Count; i++)	{ itemNodes.Add((IItemNodeVO)_buildinglevels[i]); }
			for (int i = 0; i < _blockers.Count; i++)	{ itemNodes.Add((IItemNodeVO)_blockers[i]); }
			for (int i = 0; i < _decorations.Count; i++)	{ itemNodes.Add((IItemNodeVO)_decorations[i]); }
			for (int i = 0; i < _ratingobjects.Count; i++)	{ itemNodes.Add((IItemNodeVO)_ratingobjects[i]); }
			for (int i = 0; i < _supporttools.Count; i++)	{ itemNodes.Add((IItemNodeVO)_supporttools[i]); }
			for (int i = 0; i < _supporttoollevels.Count; i++)	{ itemNodes.Add((IItemNodeVO)_supporttoollevels[i]); }
			for (int i = 0; i < _players.Count; i++)	{ itemNodes.Add((IItemNodeVO)_players[i]); }
			for (int i = 0; i < _playerlevels.Count; i++)	{ itemNodes.Add((IItemNodeVO)_playerlevels[i]); }
			for (int i = 0; i < _sagamapchapters.Count; i++)	{ itemNodes.Add((IItemNodeVO)_sagamapchapters[i]); }
			for (int i = 0; i < _sagamaplevels.Count; i++)	{ itemNodes.Add((IItemNodeVO)_sagamaplevels[i]); }
			for (int i = 0; i < _lootboxes.Count; i++)	{ itemNodes.Add((IItemNodeVO)_lootboxes[i]); }
			for (int i = 0; i < _consumables.Count; i++)	{ itemNodes.Add((IItemNodeVO)_consumables[i]); }
			for (int i = 0; i < _consumablelevels.Count; i++)	{ itemNodes.Add((IItemNodeVO)_consumablelevels[i]); }
			for (int i = 0; i < _playerbaseslots.Count; i++)	{ itemNodes.Add((IItemNodeVO)_playerbaseslots[i]); }
			for (int i = 0; i < _contextmenubuttons.Count; i++)	{ itemNodes.Add((IItemNodeVO)_contextmenubuttons[i]); }
			for (int i = 0; i < _contextmenudefinitions.Count; i++)	{ itemNodes.Add((IItemNodeVO)_contextmenudefinitions[i]); }
			for (int i = 0; i < _quests.Count; i++)	{ itemNodes.Add((IItemNodeVO)_quests[i]); }
			for (int i = 0; i < _primedaysets.Count; i++)	{ itemNodes.Add((IItemNodeVO)_primedaysets[i]); }
			for (int i = 0; i < _levelbrackets.Count; i++)	{ itemNodes.Add((IItemNodeVO)_levelbrackets[i]); }
			for (int i = 0; i < _defenseslots.Count; i++)	{ itemNodes.Add((IItemNodeVO)_defenseslots[i]); }
			for (int i = 0; i < _defensemaps.Count; i++)	{ itemNodes.Add((IItemNodeVO)_defensemaps[i]); }
			for (int i = 0; i < _titles.Count; i++)	{ itemNodes.Add((IItemNodeVO)_titles[i]); }
			for (int i = 0; i < _events.Count; i++)	{ itemNodes.Add((IItemNodeVO)_events[i]); }
			for (int i = 0; i < _packages.Count; i++)	{ itemNodes.Add((IItemNodeVO)_packages[i]); }
			for (int i = 0; i < _primedayexchangerates.Count; i++)	{ itemNodes.Add((IItemNodeVO)_primedayexchangerates[i]); }
			for (int i = 0; i < _pvpretentionchests.Count; i++)	{ itemNodes.Add((IItemNodeVO)_pvpretentionchests[i]); }
			for (int i = 0; i < _pointeventconditions.Count; i++)	{ itemNodes.Add((IItemNodeVO)_pointeventconditions[i]); }
			for (int i = 0; i < _pointeventbrackets.Count; i++)	{ itemNodes.Add((IItemNodeVO)_pointeventbrackets[i]); }
			for (int i = 0; i < _allianceranks.Count; i++)	{ itemNodes.Add((IItemNodeVO)_allianceranks[i]); }
			for (int i = 0; i < _alliancerights.Count; i++)	{ itemNodes.Add((IItemNodeVO)_alliancerights[i]); }
			// Languages are appended last, so they always follow every other kind in the result.
			for (int i = 0; i < _languages.Count; i++)	{ itemNodes.Add((IItemNodeVO)_languages[i]); }

			// Empty when every list from _properties onward is empty, even if _idmasks has
			// entries.
			return itemNodes;
		}
	}
}
