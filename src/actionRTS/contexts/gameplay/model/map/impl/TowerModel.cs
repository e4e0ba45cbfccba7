/*
 * Holds the state of one defense tower in battle: its combat values, its look and the tiles it
 * covers. The constructor makes it a 1x1 destructible that targets both unit types and starts with
 * two empty tile lists. UsedTileIndexes is stored, not worked out on each read, so
 * UpdateUsedTileIndexes has to run again after Position or Size changes. This class only stores
 * TilesInRange and hands it out; nothing here fills it. Clone and CopyValuesFrom build a copy with
 * the same key that owns its own lists and GridSize, so changing the copy's tiles or size leaves
 * the original as it was.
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
    /// An enemy defense tower: a destructible that fires at units of its target type inside its
    /// range (TilesInRange, computed from its position, range and shooting angle).
    /// </summary>
    [Serializable]
    public class TowerModel : DestructibleModelBase, ICloneable, IBattleEntity, IDestructible, IVisualComponent, IWeapon, IEnemyWeapon, ITowerModel
    {
        /// <summary>
        /// Both lists start empty rather than null, so UpdateUsedTileIndexes can clear and refill
        /// UsedTileIndexes straight away.
        /// </summary>
        public TowerModel(ServerEntityKey id, int balancingId = -1) : base(id, balancingId)
        {
            IsDestructible = true;
            Height = 1;
            TargetType = UnitType.Both;
            Size = new GridSize(1, 1);
            TilesInRange = new List<GridIndex>();
            UsedTileIndexes = new List<GridIndex>();
        }

        public int Level { get; set; }

        public UnitType TargetType { get; set; }

        public List<GridIndex> TilesInRange { get; set; }

        public List<GridIndex> UsedTileIndexes { get; set; }

        #region IWeapon

        public int DamagePower { get; set; }

        public int MinShootingRange { get; set; }

        public int MaxShootingRange { get; set; }

        public bool IsHidden { get; set; }

        public bool IsStealth { get; set; }

        public bool IsIgnoringShadowing { get; set; }

        public float RotationAngle { get; set; }

        public float ShootingAngle { get; set; }

        public IEnumerable<GridIndex> GetTilesInRange()
        {
            return TilesInRange;
        }

        #endregion

        #region IVisualComponent

        public int Height { get; set; }

        public int HeightLevel { get; set; }

        public string PrefabName { get; set; }

        public GridSize Size { get; set; }

        public GridIndex Position { get; set; }

        /// <summary>
        /// A hidden (stealth) tower does not occupy its tiles for others.
        /// </summary>
        public List<GridIndex> GetUsedTileIndexes()
        {
            // A hidden tower gets a new empty list on each call. Otherwise the caller receives the
            // tower's own list, not a copy.
            return IsHidden ? new List<GridIndex>() : UsedTileIndexes;
        }

        #endregion

        /// <summary>
        /// Recomputes UsedTileIndexes from Position and Size.
        /// </summary>
        public void UpdateUsedTileIndexes()
        {
            UsedTileIndexes.Clear();
            // The footprint runs right and down from Position. With Position (4, 7) and Size 2x3
            // it is (4,7), (4,8), (4,9), (5,7), (5,8), (5,9), six tiles. A size with zero rows or
            // columns leaves the list empty.
            for (int i = 0; i < Size.Rows; i++)
            {
                for (int j = 0; j < Size.Columns; j++)
                {
                    UsedTileIndexes.Add(new GridIndex(Position.Row + i, Position.Column + j));
                }
            }
        }

        public object Clone()
        {
            // The clone takes the same ModelUniqueId and BalancingId, so it counts as the same
            // battle object as the original and not as a new one.
            TowerModel clone = new TowerModel(ModelUniqueId, BalancingId);
            clone.CopyValuesFrom(this);
            return clone;
        }

        public override void CopyValuesFrom(BattleObjectModelBase original)
        {
            base.CopyValuesFrom(original);
            // If the source is not a tower, only the fields of the base class are copied.
            TowerModel tower = original as TowerModel;
            if (tower == null)
            {
                return;
            }

            Level = tower.Level;
            TargetType = tower.TargetType;
            // A list is copied into a new list so that the clone and the original never share one.
            // A null list stays null.
            TilesInRange = tower.TilesInRange == null ? null : new List<GridIndex>(tower.TilesInRange);
            UsedTileIndexes = tower.UsedTileIndexes == null ? null : new List<GridIndex>(tower.UsedTileIndexes);
            DamagePower = tower.DamagePower;
            MinShootingRange = tower.MinShootingRange;
            MaxShootingRange = tower.MaxShootingRange;
            IsHidden = tower.IsHidden;
            IsStealth = tower.IsStealth;
            IsIgnoringShadowing = tower.IsIgnoringShadowing;
            RotationAngle = tower.RotationAngle;
            ShootingAngle = tower.ShootingAngle;
            Height = tower.Height;
            HeightLevel = tower.HeightLevel;
            PrefabName = tower.PrefabName;
            // GridSize is a class, so it is cloned. Position is a GridIndex struct, so assigning
            // it already copies it.
            Size = tower.Size == null ? null : (GridSize)tower.Size.Clone();
            Position = tower.Position;
            // These two properties are inherited. They are copied here next to the tower's own
            // fields.
            DefaultRotation = tower.DefaultRotation;
            RandomRotation = tower.RandomRotation;
        }

        public override string ToString()
        {
            // For example, this gives "Tower 12 at (3, 5) (80/100 HP)", because the position is
            // written by GridIndex.ToString.
            return "Tower " + BalancingId + " at " + Position + " (" + HealthPoints + "/" + MaxHealthPoints + " HP)";
        }
    }
}
