using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.impl
{
    /// <summary>
    /// One cell of the battle grid. Neighbors holds the tiles a unit can step to from here; the
    /// map builder links them once every tile exists, and path finding walks them.
    /// </summary>
    [Serializable]
    public class TileModel : BattleObjectModelBase, ICloneable, IBattleEntity, ITileModel
    {
        public TileModel(ServerEntityKey id) : base(id, -1)
        {
            Type = TileType.Ground;
            Neighbors = new List<TileModel>();
            AllowedDefenseBalancingIds = new List<int>();
            DefenseType = DefenseStorageItemType.None;
        }

        public GridIndex Position { get; set; }

        public TileType Type { get; set; }

        public bool IsSpawner { get; set; }

        /// <summary>
        /// Rotation in degrees a defense placed on this slot starts with.
        /// </summary>
        public int DefaultRot { get; set; }

        public bool IsSlot { get; set; }

        public List<int> AllowedDefenseBalancingIds { get; set; }

        public int AutoDefensePreferredItem { get; set; }

        public int AutoDefensePriority { get; set; }

        public DefenseStorageItemType DefenseType { get; set; }

        /// <summary>
        /// Tiles reachable in one step. Not copied deeply by Clone: a clone shares the list until
        /// the caller gives it its own.
        /// </summary>
        public List<TileModel> Neighbors { get; set; }

        public object Clone()
        {
            TileModel clone = new TileModel(ModelUniqueId);
            clone.CopyValuesFrom(this);
            clone.Position = Position;
            clone.Type = Type;
            clone.IsSpawner = IsSpawner;
            clone.DefaultRot = DefaultRot;
            clone.IsSlot = IsSlot;
            clone.AllowedDefenseBalancingIds = AllowedDefenseBalancingIds == null ? null : new List<int>(AllowedDefenseBalancingIds);
            clone.AutoDefensePreferredItem = AutoDefensePreferredItem;
            clone.AutoDefensePriority = AutoDefensePriority;
            clone.DefenseType = DefenseType;
            clone.Neighbors = Neighbors;
            return clone;
        }

        public override string ToString()
        {
            return "Tile " + Position;
        }
    }
}
