/*
 * Mostly read-only description of a battle map: id, grid size, terrain, the chosen spawn zone
 * index and its focus tile, and a PvP flag, with queries for destructible items, visual components
 * of one type, slot tiles, the spawn zone tiles and the defense gate.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.model.map {
    public interface IMapModel : ICloneable {
        int MapId { get; }
        int SelectedSpawnZoneIndex { get; }
        GridSize Size { get; }
        ITerrainModel Terrain { get; }
        GridIndex SpawnZoneFocusTile { get; }
        IDestructible[] GetDestructibleItems();
        List<GridIndex> GetTilesOfSelectedSpawnZone();
        IVisualComponent[] GetVisualComponents(VisualComponentType type);
        List<ITileModel> GetSlotTiles();
        IVisualComponent GetDefenseGate();
        /// <summary>
        /// Takes the number of collected stars and returns an integer reward bonus for that count.
        /// </summary>
        int GetRewardBonus(int numberOfStarsCollected);
        bool IsPVP { get; }
    }
}
