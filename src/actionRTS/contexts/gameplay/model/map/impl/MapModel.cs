/*
 * Holds the state of a battle map: the tile grid, one list for each kind of placed object, the
 * spawn zones and which one is selected, unit limits, the terrain, the defense gate and the star
 * reward multipliers. AddVisualComponent sorts an incoming component into the right list, and
 * GetVisualComponents and GetDestructibleItems hand back array snapshots of those lists. Selecting
 * a spawn zone also moves the IsSelected flag between zones, and the focus tile and zone tiles are
 * read from the selected zone. Clone gives a deep copy of the tiles and of every object list.
 * Terrain and DefenseGate are shared by reference.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model.defense;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.impl
{
    public class MapModel : ICloneable, IMapModel
    {
        public const int OUTER_MARGIN_TILES = 8;

        #region properties

        public int MapId { get; set; }
        public string MapVersion { get; set; }
        /// <summary>
        /// These public lists are what AddVisualComponent fills and what GetVisualComponents and
        /// the Copy methods read.
        /// </summary>
        public List<UnitModel> Units = new List<UnitModel>();
        public List<ITowerModel> Towers = new List<ITowerModel>();
        public List<BlockerModel> Blockers = new List<BlockerModel>();
        public List<BoosterModel> Boosters = new List<BoosterModel>();
        public List<BuildingModel> Buildings = new List<BuildingModel>();
        public List<SpawnZoneModel> SpawnZones = new List<SpawnZoneModel>();
        public List<DecorationModel> Decorations = new List<DecorationModel>();
        public List<RatingObjectModel> RatingObjects = new List<RatingObjectModel>();

        #endregion

        /// <summary>
        /// Cache of the slot tiles. GetSlotTiles builds it once, on the first call.
        /// </summary>
        private List<ITileModel> slotsList;
        public TileModel[,] Tiles;
        public UnitType AllowedUnitType { get; set; }
        public int AllowedUnitAmount { get; set; }
        public IVisualComponent DefenseGate { get; set; }
        public bool IsPVP { get; set; }
        private readonly List<float> starRewardBuffs = new List<float>();

        /// <summary>
        /// -1 means no zone is selected. The setter can never bring it back to -1.
        /// </summary>
        private int _selectedSpawnZoneIndex = -1;

        public List<float> StarRewardBuffs
        {
            get { return starRewardBuffs; }
        }

        public int SelectedSpawnZoneIndex
        {
            get { return _selectedSpawnZoneIndex; }
            // Out-of-range values are ignored without an error. Before the new zone is flagged,
            // the old zone is unflagged, so this setter never leaves two zones marked. Example
            // with 3 zones: going from 1 to 2 clears zones[1].IsSelected and sets
            // zones[2].IsSelected; setting 5 changes nothing.
            set
            {
                if (value >= 0 && value < SpawnZones.Count)
                {
                    if (_selectedSpawnZoneIndex >= 0 && _selectedSpawnZoneIndex < SpawnZones.Count)
                        SpawnZones[_selectedSpawnZoneIndex].IsSelected = false;
                    _selectedSpawnZoneIndex = value;
                    SpawnZones[_selectedSpawnZoneIndex].IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Checks the range again because SpawnZones can change after the index was set. It returns
        /// null for the initial -1.
        /// </summary>
        private SpawnZoneModel SelectedSpawnZone
        {
            get
            {
                var index = SelectedSpawnZoneIndex;
                return index >= 0 && index < SpawnZones.Count ? SpawnZones[index] : null;
            }
        }

        public GridSize Size { get; set; }
        public ITerrainModel Terrain { get; set; }

        public GridIndex SpawnZoneFocusTile
        {
            get
            {
                var zone = SelectedSpawnZone;
                // Falls back to tile (0, 0) when no zone is selected.
                return zone != null ? zone.FocusTile : new GridIndex(0, 0);
            }
        }

        /// <summary>
        /// The defaults put no limit on units: both unit types are allowed, and the amount is
        /// int.MaxValue.
        /// </summary>
        public MapModel(bool isPVP = false)
        {
            AllowedUnitType = UnitType.Both;
            AllowedUnitAmount = int.MaxValue;
            IsPVP = isPVP;
        }

        /// <summary>
        /// The checks run in a fixed order, and the first type that matches decides the list. A
        /// tower or building with no health points left, or a unit that is not spawned or is dead,
        /// is not added. It falls through to the later checks and usually ends as Invalid. A null
        /// component also returns Invalid, because every cast yields null. Spawn zones are not
        /// handled here.
        /// </summary>
        public VisualComponentType AddVisualComponent(IVisualComponent visualComponent)
        {
            var towerComponent = visualComponent as ITowerModel;
            if (towerComponent != null && towerComponent.HealthPoints > 0)
            {
                Towers.Add(towerComponent);
                return VisualComponentType.Tower;
            }

            var unitComponent = visualComponent as UnitModel;
            if (unitComponent != null && unitComponent.IsSpawned && !unitComponent.IsDead)
            {
                Units.Add(unitComponent);
                return VisualComponentType.Unit;
            }

            var buildingComponent = visualComponent as BuildingModel;
            if (buildingComponent != null && buildingComponent.HealthPoints > 0)
            {
                Buildings.Add(buildingComponent);
                return VisualComponentType.Building;
            }

            var ratingComponent = visualComponent as RatingObjectModel;
            if (ratingComponent != null)
            {
                RatingObjects.Add(ratingComponent);
                return VisualComponentType.RatingObject;
            }

            var blocker = visualComponent as BlockerModel;
            if (blocker != null)
            {
                Blockers.Add(blocker);
                return VisualComponentType.Blocker;
            }

            var decoration = visualComponent as DecorationModel;
            if (decoration != null)
            {
                Decorations.Add(decoration);
                return VisualComponentType.Decoration;
            }

            var booster = visualComponent as BoosterModel;
            if (booster != null)
            {
                Boosters.Add(booster);
                return VisualComponentType.Booster;
            }

            return VisualComponentType.Invalid;
        }

        /// <summary>
        /// Each call returns a new array, so callers can change it without changing the map lists.
        /// Any type without a case, Invalid among them, gives an empty array.
        /// </summary>
        public IVisualComponent[] GetVisualComponents(VisualComponentType type)
        {
            switch (type)
            {
                case VisualComponentType.Blocker:
                    return Blockers.ToArray();
                case VisualComponentType.Booster:
                    return Boosters.ToArray();
                case VisualComponentType.Decoration:
                    return Decorations.ToArray();
                case VisualComponentType.Building:
                    return Buildings.ToArray();
                case VisualComponentType.Tower:
                    return Towers.ToArray();
                case VisualComponentType.RatingObject:
                    return RatingObjects.ToArray();
                case VisualComponentType.Unit:
                    return Units.ToArray();
                default:
                    return new IVisualComponent[0];
            }
        }

        /// <summary>
        /// Towers, buildings (the headquarters among them) and blockers; units are not items.
        /// </summary>
        public IDestructible[] GetDestructibleItems()
        {
            var items = new List<IDestructible>(Towers);
            items.AddRange(Buildings);
            items.AddRange(Blockers);
            return items.ToArray();
        }

        /// <summary>
        /// Needs Tiles to be set and every cell to be non-null, because each tile's IsSlot is read.
        /// Once the cache is built, later changes to Tiles or to a tile's IsSlot are not seen. A
        /// clone starts with no cache and builds it from its own tiles.
        /// </summary>
        public List<ITileModel> GetSlotTiles()
        {
            if (slotsList == null)
            {
                slotsList = new List<ITileModel>();

                for (var i = 0; i < Tiles.GetLength(0); i++)
                {
                    for (var j = 0; j < Tiles.GetLength(1); j++)
                    {
                        var tile = Tiles[i, j];
                        if (tile.IsSlot) slotsList.Add(tile);
                    }
                }
            }

            return slotsList;
        }

        public IVisualComponent GetDefenseGate()
        {
            return DefenseGate;
        }

        /// <summary>
        /// Reads the multiplier one position past the star count and turns it into a whole
        /// percentage. Example: with buffs [1.0, 1.1, 1.25], 1 star reads index 2, and 1.25 gives
        /// 25. With 2 stars the index is 3, which is past the list, so the bonus is 0. A multiplier
        /// below 1, such as 0.9, gives -10.
        /// </summary>
        public int GetRewardBonus(int numberOfStarsCollected)
        {
            if (starRewardBuffs == null || numberOfStarsCollected + 1 >= starRewardBuffs.Count)
                return 0;

            float bonus = starRewardBuffs[numberOfStarsCollected + 1];
            return (int)Math.Round((bonus - 1) * 100);
        }

        /// <summary>
        /// Returns the zone's own list, not a copy, or null when no zone is selected.
        /// </summary>
        public List<GridIndex> GetTilesOfSelectedSpawnZone()
        {
            var zone = SelectedSpawnZone;
            return zone != null ? zone.GetIndicesOfTilesInZone() : null;
        }

        #region clone

        public object Clone()
        {
            // The new map starts with IsPVP false. CopyValuesFrom sets it last from the source.
            var clone = new MapModel();
            clone.CopyValuesFrom(this);
            return clone;
        }

        private void CopyValuesFrom(MapModel map)
        {
            // Written to the field directly. The setter would reject the value, because SpawnZones
            // is still empty at this point. The cloned zones keep their own IsSelected flags, so
            // the selection stays consistent.
            _selectedSpawnZoneIndex = map._selectedSpawnZoneIndex;
            MapId = map.MapId;
            MapVersion = map.MapVersion;
            AllowedUnitType = map.AllowedUnitType;
            AllowedUnitAmount = map.AllowedUnitAmount;
            // Needs map.Size to be set. Terrain and DefenseGate below are shared with the source,
            // not cloned.
            Size = new GridSize(map.Size.Rows, map.Size.Columns);
            Terrain = map.Terrain;
            DefenseGate = map.DefenseGate;
            CopyTilesFrom(map);
            CopyUnitsFrom(map);
            CopyTowersFrom(map);
            CopyBlockersFrom(map);
            CopyBoostersFrom(map);
            CopyBuildingsFrom(map);
            CopySpawnZonesFrom(map);
            CopyDecorationsFrom(map);
            CopyRatingObjectsFrom(map);
            IsPVP = map.IsPVP;
        }

        private void CopyTilesFrom(MapModel map)
        {
            // With no source grid, the clone's Tiles stay null.
            if (map.Tiles == null) return;

            var columnCount = map.Tiles.GetLength(0);
            var rowCount = map.Tiles.GetLength(1);

            // Keeps both array dimensions in the same order as the source. Null cells stay null in
            // the copy.
            Tiles = new TileModel[columnCount, rowCount];

            for (int i = 0; i < columnCount; i++)
            {
                for (int j = 0; j < rowCount; j++)
                {
                    if (map.Tiles[i, j] != null) Tiles[i, j] = (TileModel)map.Tiles[i, j].Clone();
                }
            }
        }

        /// <summary>
        /// Each Copy method adds clones to the fresh empty list of the new map. The cast only works
        /// if each element's Clone returns its own type. Towers are cloned through the ITowerModel
        /// interface.
        /// </summary>
        private void CopyUnitsFrom(MapModel map)
        {
            var count = map.Units.Count;
            for (var i = 0; i < count; i++)
                Units.Add((UnitModel)map.Units[i].Clone());
        }

        private void CopyTowersFrom(MapModel map)
        {
            var count = map.Towers.Count;
            for (var i = 0; i < count; i++)
                Towers.Add((ITowerModel)map.Towers[i].Clone());
        }

        private void CopyBlockersFrom(MapModel map)
        {
            var count = map.Blockers.Count;
            for (var i = 0; i < count; i++)
                Blockers.Add((BlockerModel)map.Blockers[i].Clone());
        }

        private void CopyBoostersFrom(MapModel map)
        {
            var count = map.Boosters.Count;
            for (var i = 0; i < count; i++)
                Boosters.Add((BoosterModel)map.Boosters[i].Clone());
        }

        private void CopyBuildingsFrom(MapModel map)
        {
            var count = map.Buildings.Count;
            for (var i = 0; i < count; i++)
                Buildings.Add((BuildingModel)map.Buildings[i].Clone());
        }

        private void CopySpawnZonesFrom(MapModel map)
        {
            var count = map.SpawnZones.Count;
            for (var i = 0; i < count; i++)
                SpawnZones.Add((SpawnZoneModel)map.SpawnZones[i].Clone());
        }

        private void CopyDecorationsFrom(MapModel map)
        {
            var count = map.Decorations.Count;
            for (var i = 0; i < count; i++)
                Decorations.Add((DecorationModel)map.Decorations[i].Clone());
        }

        private void CopyRatingObjectsFrom(MapModel map)
        {
            var count = map.RatingObjects.Count;
            for (var i = 0; i < count; i++)
                RatingObjects.Add((RatingObjectModel)map.RatingObjects[i].Clone());
        }

        #endregion
    }
}
