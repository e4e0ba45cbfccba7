/*
 * Describes one map grid tile: its position and type, spawner and slot flags, a default rotation
 * in degrees, and slot data such as allowed defense balancing ids, auto-defense preferred item and
 * priority, and defense storage type.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.enums;

namespace com.elroria.actionRTS.contexts.gameplay.model.map {
    public interface ITileModel : ICloneable, IBattleEntity {
        GridIndex Position { get; }
        TileType Type { get; }

        bool IsSpawner { get; }
        // rotation in degrees 
        int DefaultRot { get; }
        bool IsSlot { get; }
        List<int> AllowedDefenseBalancingIds { get; }
        int AutoDefensePreferredItem { get; }
        int AutoDefensePriority { get; }
        DefenseStorageItemType DefenseType { get; }
    }
}
