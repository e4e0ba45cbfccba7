/*
 * Holds the state of one player unit in battle: what it costs to spawn and repair, its shot
 * budget, its weapon values and its look. A unit always reports exactly one used tile, its
 * Position, whatever Size or IsHidden hold. Shots use a sign rule: a negative MaxShots means
 * unlimited shots, and the constructor starts there. Clone and CopyValuesFrom build a copy with
 * the same key that owns its own TilesInRange list and GridSize.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.impl
{
    /// <summary>
    /// A player unit in battle: where it stands, its health, its weapon and how many shots it has
    /// left. A unit occupies one tile.
    /// </summary>
    [Serializable]
    public class UnitModel : DestructibleModelBase, ICloneable, IBattleEntity, IDestructible, IWeapon, IVisualComponent, IUnitModel
    {
        /// <summary>
        /// Both shot counts start at -1. That makes a new unit unlimited until balancing sets a
        /// limit.
        /// </summary>
        public UnitModel(ServerEntityKey id, int balancingId = -1) : base(id, balancingId)
        {
            IsDestructible = true;
            Height = 1;
            Size = new GridSize(1, 1);
            MaxShots = -1;
            RemainingShots = -1;
        }

        #region IUnitModel

        public int Level { get; set; }

        public UnitType Type { get; set; }

        public bool IsDead { get; set; }

        public long SpawnCostFuel { get; set; }

        public bool CanSpawnForFuel { get; set; }

        public long RepairCostSteel { get; set; }

        public bool IsSpawned { get; set; }

        /// <summary>
        /// Shots per battle; a negative value means the unit has no limit.
        /// </summary>
        public int MaxShots { get; set; }

        public int RemainingShots { get; set; }

        public bool HasShotsLeft
        {
            // If MaxShots is negative, RemainingShots is ignored. MaxShots -1 gives true. MaxShots
            // 3 with 2 remaining gives true. MaxShots 3 with 0 remaining gives false.
            get { return MaxShots < 0 || RemainingShots > 0; }
        }

        #endregion

        #region IWeapon

        public int DamagePower { get; set; }

        public int MinShootingRange { get; set; }

        public int MaxShootingRange { get; set; }

        public bool IsHidden { get; set; }

        public bool IsStealth { get; set; }

        public bool IsIgnoringShadowing { get; set; }

        public float RotationAngle { get; set; }

        public float ShootingAngle { get; set; }

        /// <summary>
        /// Tiles the unit can currently shoot at, as last computed by the map logic.
        /// </summary>
        public List<GridIndex> TilesInRange { get; set; }

        public IEnumerable<GridIndex> GetTilesInRange()
        {
            // Callers never get null. While TilesInRange is unset, each call returns a new empty
            // list.
            return TilesInRange ?? new List<GridIndex>();
        }

        #endregion

        #region IVisualComponent

        public int Height { get; set; }

        public int HeightLevel { get; set; }

        public string PrefabName { get; set; }

        public GridSize Size { get; set; }

        public GridIndex Position { get; set; }

        public List<GridIndex> GetUsedTileIndexes()
        {
            // A new one-tile list is built on every call from Position alone. Unlike a tower, a
            // unit stays on its tile even when IsHidden is set.
            return new List<GridIndex> { Position };
        }

        #endregion

        public object Clone()
        {
            // The clone keeps the same ModelUniqueId and BalancingId, so the battle treats it as
            // the same unit.
            UnitModel clone = new UnitModel(ModelUniqueId, BalancingId);
            clone.CopyValuesFrom(this);
            return clone;
        }

        public override void CopyValuesFrom(BattleObjectModelBase original)
        {
            base.CopyValuesFrom(original);
            // If the source is not a unit, only the fields of the base class are copied.
            UnitModel unit = original as UnitModel;
            if (unit == null)
            {
                return;
            }

            Level = unit.Level;
            Type = unit.Type;
            IsDead = unit.IsDead;
            SpawnCostFuel = unit.SpawnCostFuel;
            CanSpawnForFuel = unit.CanSpawnForFuel;
            RepairCostSteel = unit.RepairCostSteel;
            IsSpawned = unit.IsSpawned;
            MaxShots = unit.MaxShots;
            RemainingShots = unit.RemainingShots;
            DamagePower = unit.DamagePower;
            MinShootingRange = unit.MinShootingRange;
            MaxShootingRange = unit.MaxShootingRange;
            IsHidden = unit.IsHidden;
            IsStealth = unit.IsStealth;
            IsIgnoringShadowing = unit.IsIgnoringShadowing;
            RotationAngle = unit.RotationAngle;
            ShootingAngle = unit.ShootingAngle;
            // The range list is copied into a new list so that the clone can be changed on its
            // own. A null list stays null.
            TilesInRange = unit.TilesInRange == null ? null : new List<GridIndex>(unit.TilesInRange);
            Height = unit.Height;
            HeightLevel = unit.HeightLevel;
            PrefabName = unit.PrefabName;
            // GridSize is a class, so it is cloned. GridIndex is a struct, so assigning Position
            // already copies it.
            Size = unit.Size == null ? null : (GridSize)unit.Size.Clone();
            Position = unit.Position;
            DefaultRotation = unit.DefaultRotation;
            RandomRotation = unit.RandomRotation;
        }

        public override string ToString()
        {
            // For example, this gives "Unit 7 at (2, 4) (50/50 HP)".
            return "Unit " + BalancingId + " at " + Position + " (" + HealthPoints + "/" + MaxHealthPoints + " HP)";
        }
    }
}
