using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.entities;

namespace com.elroria.actionRTS.contexts.main.model.defense.impl
{
    /// <summary>
    /// A player-owned defense building (tower, barrier, mine or gate) on the defense layout. Level,
    /// balancing id and construction state are read from the live BuildingEntity, so a server
    /// update of the entity (e.g. a finished upgrade) shows at once, also in layout clones, which
    /// share the entity. Land fire keeps its own range with shadowing; air fire is never blocked.
    /// </summary>
    [Serializable]
    public class DefenseTowerModel : TowerModel, ICloneable, ITowerModel, IDefenseItemModel, IContextMenuItemModel
    {
        private readonly Dictionary<UnitType, List<GridIndex>> tilesInRangeWithShadowing = new Dictionary<UnitType, List<GridIndex>>();

        public DefenseTowerModel(BuildingEntity buildingEntity)
            : base(new ServerEntityKey(buildingEntity.GameEntityToken, buildingEntity.ParentEntityToken), buildingEntity.BuildingLevelId)
        {
            BuildingEntity = buildingEntity;
            DefenseType = DefenseType.Tower;
        }

        public BuildingEntity BuildingEntity { get; private set; }

        public DefenseType DefenseType { get; set; }

        /// <summary>
        /// The building level id; follows the entity when the server raises the level.
        /// </summary>
        public new int BalancingId
        {
            get
            {
                int id = BuildingEntity.BuildingLevelId;
                base.BalancingId = id;
                return id;
            }
        }

        public new int Level
        {
            get { return BuildingEntity.BuildingLevel; }
        }

        public int BuildingId
        {
            get { return BuildingEntity.BuildingId; }
        }

        /// <summary>
        /// Localization key of the building level's name.
        /// </summary>
        public string Name
        {
            get { return BuildingEntity.Name; }
        }

        public int SlotId
        {
            get { return BuildingEntity.SlotId; }
        }

        public bool IsMaxLevel
        {
            get { return BuildingEntity.IsMaxLevel; }
        }

        public int RequiredPlayerLevelToUpgrade
        {
            get { return BuildingEntity.RequiredPlayerLevelToUpgrade; }
        }

        public PlayerBaseConstructionState ConstructionState
        {
            get { return BuildingEntity.ConstructionState; }
        }

        public float ConstructionTime
        {
            get { return BuildingEntity.ConstructionTime; }
        }

        public float ConstructionFinishingTimeInFuture
        {
            get { return BuildingEntity.FinishingTimeInFuture; }
        }

        /// <summary>
        /// Context menus are defined per building, whatever its level.
        /// </summary>
        public int ContextMenuDefinitionXmlId
        {
            get { return BuildingId; }
        }

        public ContextDefinitionItemState ContextItemState
        {
            get
            {
                switch (ConstructionState)
                {
                    case PlayerBaseConstructionState.NewBuilding:
                        return ContextDefinitionItemState.Construction;
                    case PlayerBaseConstructionState.Upgrading:
                        return ContextDefinitionItemState.Upgrade;
                }

                return IsMaxLevel ? ContextDefinitionItemState.MaxLevel : ContextDefinitionItemState.Normal;
            }
        }

        /// <summary>
        /// The tiles this item can hit units of the given type on. Air (and a type never
        /// computed) falls back to the plain range.
        /// </summary>
        public List<GridIndex> GetTilesInRangeWithShadowing(UnitType targetType)
        {
            List<GridIndex> tiles;
            if (tilesInRangeWithShadowing.TryGetValue(targetType, out tiles) && tiles != null)
            {
                return tiles;
            }

            return TilesInRange;
        }

        public void SetTilesInRangeWithShadowing(UnitType targetType, List<GridIndex> tiles)
        {
            tilesInRangeWithShadowing[targetType] = tiles == null ? null : new List<GridIndex>(tiles);
        }

        public new object Clone()
        {
            DefenseTowerModel clone = new DefenseTowerModel(BuildingEntity);
            clone.CopyValuesFrom(this);
            clone.ModelUniqueId = ModelUniqueId;
            clone.DefenseType = DefenseType;
            foreach (KeyValuePair<UnitType, List<GridIndex>> pair in tilesInRangeWithShadowing)
            {
                clone.SetTilesInRangeWithShadowing(pair.Key, pair.Value);
            }

            return clone;
        }

        public override string ToString()
        {
            return DefenseType + " " + BalancingId + " at " + Position + " (" + ConstructionState + ")";
        }
    }
}
