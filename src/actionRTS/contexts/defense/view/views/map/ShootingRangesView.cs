/*
 * Draws one pooled marker above each grid tile that at least one weapon in the layout can hit, for
 * the chosen unit type. The weapons are kept by unique id: Init, AddItem, AddOrUpdateItem and
 * RemoveItem change that set, and only UpdateItems, UpdateItem and a changed ShootingRangeOptions
 * rebuild the tiles and markers. So after AddItem or RemoveItem a call to UpdateItems is needed
 * before the overlay shows the change. With the option None, no tiles are computed and every
 * marker goes back to the pool.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.map.utils.helpers;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model.defense;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.defense.view.views.map
{
    /// <summary>
    /// Overlay of the tiles the placed defense weapons can fire at, for the chosen unit type
    /// (land ranges include shadowing by blocking items). One marker object per covered tile.
    /// </summary>
    public class ShootingRangesView : View
    {
        [SerializeField]
        protected GameObjectPool RangeTilePool = new GameObjectPool();

        /// <summary>
        /// World-space lift added to each marker's map position so it sits above the ground.
        /// </summary>
        [SerializeField]
        protected float MarkerHeight = 0.5f;

        /// <summary>
        /// Keyed by ModelUniqueId, so adding the same item again replaces it instead of counting it
        /// twice.
        /// </summary>
        private readonly Dictionary<ServerEntityKey, IVisualComponent> items = new Dictionary<ServerEntityKey, IVisualComponent>();
        /// <summary>
        /// Covered tiles in the order they were first found, with no repeats.
        /// </summary>
        private readonly List<GridIndex> rangeTiles = new List<GridIndex>();
        private ShootingRangeType shootingRangeOptions = ShootingRangeType.None;

        public ShootingRangeType ShootingRangeOptions
        {
            get { return shootingRangeOptions; }
            set
            {
                if (shootingRangeOptions == value)
                {
                    return;
                }

                // Only a real change triggers the rebuild, because setting the same value returns
                // earlier.
                shootingRangeOptions = value;
                UpdateItems();
            }
        }

        /// <summary>
        /// The tiles currently shown as covered.
        /// </summary>
        public IList<GridIndex> RangeTiles
        {
            // AsReadOnly gives a read-only wrapper over the live list, so a caller holding it sees
            // later rebuilds.
            get { return rangeTiles.AsReadOnly(); }
        }

        /// <summary>
        /// Takes every weapon of the layout (towers, barriers, mines and the gate).
        /// </summary>
        public void Init(IMapModel mapModel)
        {
            // Init replaces the whole set of weapons; any items added before it are dropped.
            items.Clear();
            if (mapModel != null)
            {
                IVisualComponent[] towers = mapModel.GetVisualComponents(VisualComponentType.Tower);
                for (int i = 0; i < towers.Length; i++)
                {
                    AddOrUpdateItem(towers[i]);
                }

                // The gate can be null or a non-weapon; AddOrUpdateItem ignores both.
                AddOrUpdateItem(mapModel.GetDefenseGate());
            }

            UpdateItems();
        }

        public void Clear()
        {
            items.Clear();
            rangeTiles.Clear();
            // The range option is kept, so a later Init draws with the same option.
            RangeTilePool.ReturnAll();
        }

        public void AddItem(IVisualComponent item)
        {
            AddOrUpdateItem(item);
        }

        public void AddOrUpdateItem(IVisualComponent item)
        {
            // Anything that is not an IWeapon, null included, is ignored.
            if (item is IWeapon)
            {
                items[item.ModelUniqueId] = item;
            }
        }

        public void RemoveItem(IVisualComponent item)
        {
            if (item != null)
            {
                items.Remove(item.ModelUniqueId);
            }
        }

        public void UpdateItem(IVisualComponent item)
        {
            AddOrUpdateItem(item);
            UpdateItems();
        }

        /// <summary>
        /// Recomputes the covered tiles from the items' current ranges and lays out the markers.
        /// </summary>
        public void UpdateItems()
        {
            rangeTiles.Clear();
            if (shootingRangeOptions != ShootingRangeType.None)
            {
                // Any option other than Air, which here can only be Land, asks for land ranges.
                UnitType unitType = shootingRangeOptions == ShootingRangeType.Air ? UnitType.Air : UnitType.Land;
                HashSet<GridIndex> covered = new HashSet<GridIndex>();
                foreach (IVisualComponent item in items.Values)
                {
                    foreach (GridIndex tile in GetRange(item, unitType))
                    {
                        // HashSet.Add returns false for a tile already covered. For example, two
                        // towers that both reach a tile at row 3, column 4 give one entry and one
                        // marker.
                        if (covered.Add(tile))
                        {
                            rangeTiles.Add(tile);
                        }
                    }
                }
            }

            // All markers return to the pool first, so no stale markers are left when the set of
            // tiles shrinks.
            RangeTilePool.ReturnAll();
            // Without a template no markers are drawn, but RangeTiles still holds the computed
            // tiles.
            if (RangeTilePool.Template == null)
            {
                return;
            }

            for (int i = 0; i < rangeTiles.Count; i++)
            {
                GameObject marker = RangeTilePool.Get();
                if (marker != null)
                {
                    // The tile's row and column are passed as the x and y of the Vector2 given to
                    // MapHelper.
                    marker.transform.position = MapHelper.GetWorldPosition(new Vector2(rangeTiles[i].Row, rangeTiles[i].Column)) + Vector3.up * MarkerHeight;
                }
            }
        }

        private static IEnumerable<GridIndex> GetRange(IVisualComponent item, UnitType unitType)
        {
            IEnemyWeapon weapon = item as IEnemyWeapon;
            // A weapon that targets only the other unit type covers nothing. Target type Both
            // always passes this filter.
            if (weapon != null && weapon.TargetType != UnitType.Both && weapon.TargetType != unitType)
            {
                return new GridIndex[0];
            }

            IDefenseItemModel defenseItem = item as IDefenseItemModel;
            // A defense item model's range with shadowing is used first. The plain range is the
            // fallback when the item is not such a model or that call returns null.
            IEnumerable<GridIndex> tiles = defenseItem != null ? defenseItem.GetTilesInRangeWithShadowing(unitType) : null;
            if (tiles == null && item is IWeapon)
            {
                tiles = ((IWeapon)item).GetTilesInRange();
            }

            return tiles ?? new GridIndex[0];
        }
    }
}
