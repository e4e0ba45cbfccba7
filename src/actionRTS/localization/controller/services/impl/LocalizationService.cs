/*
 * Maps static-data item ids to localization text ids, display names and popover text objects,
 * building each entry once per id and caching it. All four public getters go through
 * GetOrCreateCachedItem, which on a miss asks StaticDataService for the item node and fills a
 * CachedItem from it. The text ids come from LocalizeUtil prefixes or the item's own name, chosen
 * by the node's interface type. StaticDataService must be injected before the first lookup, since
 * entries are built lazily. The constructor publishes the instance through a static Instance
 * property for callers outside injection.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.localization.config;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.localization.utils;
using com.elroria.gameEntity.vos.balancing.items;
using Core.Localization;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.localization.controller.services.impl
{
    /// <summary>
    /// Retrieved text ids from item ids.
    /// </summary>
    public class LocalizationService : ILocalizationService
    {
        /// <summary>
        /// Each prefix is joined to the raw item name; for example, an item named "speed" gives the
        /// description id "generic_attribute_name_speed".
        /// </summary>
        const string DescriptionTextIdPrefix = "generic_attribute_name_";
        const string PopoverTextIdPrefix = "popover_buildingStat_info_";
        const string PopoverAttributeTextIdPrefix = "popover_attribute_info_";

        /// <summary>
        /// Keyed by item id. Entries are never removed, so each id's values are computed at most
        /// once for this instance's lifetime, and that includes empty entries for unknown ids.
        /// </summary>
        readonly Dictionary<int, CachedItem> cachedItems = new Dictionary<int, CachedItem>();

        //cached lookup state
        class CachedItem
        {
            /// <summary>
            /// All four properties stay null when the item id has no node in static data.
            /// </summary>
            public string DescriptionTextId{ get; set; }
            public string Name{ get; set; }
            public string NameTextId{ get; set; }
            public TextLocalizeVO PopoverTextId{ get; set; }
        }

        /// <summary>
        /// Every constructor call sets this, so it refers to the most recently constructed service.
        /// </summary>
        public static ILocalizationService Instance { get; private set; }

        //data access
        [Inject]
        public IStaticDataService StaticDataService{ get; set; }

        public LocalizationService()
        {
            Instance = this;
        }


        /// <summary>
        /// The public getters share one cache entry per id; the first call for an id triggers the
        /// static-data lookup, and later calls are dictionary reads.
        /// </summary>
        public string GetDescriptionTextId(int itemId)
        {
            return GetOrCreateCachedItem(itemId).DescriptionTextId;
        }

        public string GetName(int itemId)
        {
            return GetOrCreateCachedItem(itemId).Name;
        }

        public string GetNameTextId(int itemId)
        {
            return GetOrCreateCachedItem(itemId).NameTextId;
        }

        public TextLocalizeVO GetPopoverText(int itemId)
        {
            return GetOrCreateCachedItem(itemId).PopoverTextId;
        }

        private CachedItem CreateCachedItem(int itemId)
        {
            CachedItem retVO = new CachedItem();
            // A null node leaves every field null, and the caller still caches that empty entry,
            // so an unknown id is not looked up again.
            IItemNodeVO itemVo = StaticDataService.GetItemVo(itemId);
            if (itemVo != null)
            {
                retVO.Name = itemVo.Name;
                retVO.NameTextId = GetNameTextId(itemVo);
                retVO.DescriptionTextId = GetDescriptionTextId(itemVo);
                // Popover text may call Localize.Text here, so building and unit names are
                // resolved in the language active when the entry is first created and then kept in
                // the cache.
                retVO.PopoverTextId = this.GetPopoverTextId(itemVo);
            }

            return retVO;
        }

        private string GetDescriptionTextId(IItemNodeVO itemNodeVO)
        {
            return DescriptionTextIdPrefix + itemNodeVO.Name;
        }

        private string GetNameTextId(IItemNodeVO itemNode)
        {
            if (itemNode == null)
            {
                return string.Empty;
            }

            // The first matching interface wins. Any other node falls back to its raw name, so a
            // plain item named "speed" yields "speed" unchanged.
            if (itemNode is IBuildinglevelItemNodeVO)
            {
                return LocalizeUtil.GetBuildingNameTextId(itemNode.Name);
            }

            if (itemNode is IUnitlevelItemNodeVO)
            {
                return LocalizeUtil.GetUnitNameTextId(itemNode.Name);
            }

            if (itemNode is IPropertyItemNodeVO)
            {
                return LocalizeUtil.GetResourceNameTextId(itemNode.Name);
            }

            return itemNode.Name;
        }

        //cache methods
        private CachedItem GetOrCreateCachedItem(int itemId)
        {
            CachedItem cachedItem;
            // On a miss the entry is built and stored even when the item is unknown.
            if (!cachedItems.TryGetValue(itemId, out cachedItem))
            {
                cachedItem = CreateCachedItem(itemId);
                cachedItems[itemId] = cachedItem;
            }

            return cachedItem;
        }

        private TextLocalizeVO GetPopoverTextId(IItemNodeVO itemNode)
        {
            if (itemNode == null)
            {
                return new TextLocalizeVO();
            }

            // Building and unit nodes get a template text id plus replacements keyed by
            // placeholder constants; for example, a building named "BarracksLevel3" resolves its
            // name from "building_name_barracks" and passes its Level for the level placeholder.
            IBuildinglevelItemNodeVO buildingLevelItemNodeVO = itemNode as IBuildinglevelItemNodeVO;
            if (buildingLevelItemNodeVO != null)
            {
                string localizeKey = LocalizeUtil.GetBuildingNameTextId(buildingLevelItemNodeVO.Name);

                return new TextLocalizeVO
                {
                    TextId = "constructionBusy_dialog_container_text",
                    Replacements = new Hashtable
                    {
                        { TextReplacementConstants.Buildingname, Localize.Text(localizeKey) },
                        { TextReplacementConstants.Buildinglevel, buildingLevelItemNodeVO.Level }
                    }
                };
            }

            IUnitlevelItemNodeVO unitlevelItemNodeVO = itemNode as IUnitlevelItemNodeVO;
            if (unitlevelItemNodeVO != null)
            {
                string localizeKey = LocalizeUtil.GetUnitNameTextId(unitlevelItemNodeVO.Name);

                return new TextLocalizeVO
                {
                    TextId = "currentProcesses_dialog_unitNameLevel",
                    Replacements = new Hashtable
                    {
                        { TextReplacementConstants.Unitname, Localize.Text(localizeKey) },
                        { TextReplacementConstants.Unitlevel, unitlevelItemNodeVO.Level }
                    }
                };
            }

            IConsumablelevelItemNodeVO consumableLevelNodeVO = itemNode as IConsumablelevelItemNodeVO;
            if (consumableLevelNodeVO != null)
            {
                // Consumable level nodes need a second lookup for the base consumable by
                // ConsumableId; if that returns null, control falls through to the id checks
                // below.
                IConsumableItemNodeVO consumableItemNodeVO = StaticDataService.GetConsumableItem(consumableLevelNodeVO.ConsumableId);
                if (consumableItemNodeVO != null)
                {
                    return LocalizeUtil.GetConsumableNameAndTierText(consumableItemNodeVO.Name, consumableLevelNodeVO.Level);
                }
            }

            // Resource ids are checked before attribute ids; a node matching neither gets the
            // building-stat popover prefix plus its name.
            if (IsResource(itemNode.Id))
            {
                return new TextLocalizeVO
                {
                    TextId = LocalizeUtil.GetResourceNameTextId(itemNode.Name),
                };
            }

            if (IsAttribute(itemNode.Id))
            {
                return new TextLocalizeVO
                {
                    TextId = PopoverAttributeTextIdPrefix + itemNode.Name,
                };
            }

            return new TextLocalizeVO
            {
                TextId = PopoverTextIdPrefix + itemNode.Name,
            };
        }

        /// <summary>
        /// The switch compares against a fixed set of property ids and returns false for any other
        /// id.
        /// </summary>
        private bool IsAttribute(int propertyId)
        {
            switch (propertyId)
            {
                case 101004001:
                case 101004005:
                case 101004006:
                case 101004007:
                case 101003006:
                    return true;
                default:
                    return false;
            }
        }

        private bool IsResource(int propertyId)
        {
            switch (propertyId)
            {
                case 101000001:
                case 101000002:
                case 101000003:
                case 101000006:
                case 101000009:
                case 101000010:
                case 101003001:
                case 101003002:
                    return true;
                default:
                    return false;
            }
        }
    }
}
