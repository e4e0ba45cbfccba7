/*
 * Presents a player base building to the base and context menu code. Level, ids, resource values
 * and max-level state are read live from an optional BuildingEntity. Construction state comes from
 * an optional construction model, and the remaining values are plain settable fields. Every
 * derived getter falls back to a neutral value when its source is null. ContextItemState combines
 * both sources into one state for the menu.
 */
using System;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.entities;
using Enums = com.elroria.actionRTS.contexts.main.enums;

namespace com.elroria.actionRTS.contexts.main.model.playerBase.impl
{
    public class PlayerBaseBuildingModel : IContextMenuItemModel, IPlayerBaseBuildingModel
    {
        public PlayerBaseBuildingModel()
        {
        }

        public ServerEntityKey ModelUniqueId { get; set; }

        public BuildingType Type { get; set; }

        public SlotType SlotType { get; set; }

        public int SlotId { get; set; }

        public int BalancingId
        {
            get { return BuildingEntity != null ? BuildingEntity.BuildingLevelId : 0; }
        }

        public string PrefabName { get; set; }

        public int BuildingId
        {
            get { return BuildingEntity != null ? BuildingEntity.BuildingId : 0; }
        }

        public int RequiredPlayerLevelToUpgrade
        {
            get { return BuildingEntity != null ? BuildingEntity.RequiredPlayerLevelToUpgrade : 0; }
        }

        /// <summary>
        /// A missing entity counts as max level, so such a building shows MaxLevel in
        /// ContextItemState unless a construction is attached.
        /// </summary>
        public bool IsMaxLevel
        {
            get { return BuildingEntity == null || BuildingEntity.IsMaxLevel; }
        }

        public bool IsResourceStorage
        {
            get; set;
        }

        public bool IsResourceProducer
        {
            get; set;
        }

        public int ResourceId { get; set; }

        public int ResourceIntervalPropertyId { get; set; }

        public int ResourceLimitPropertyId { get; set; }

        /// <summary>
        /// ResourceId, ResourceLimitPropertyId and ResourceIntervalPropertyId are ids looked up on
        /// the entity, so they must be set before the resource getters return anything but the
        /// default lookup.
        /// </summary>
        public int ResourceAmount
        {
            get { return BuildingEntity != null ? BuildingEntity.GetIntValue(ResourceId) : 0; }
        }

        public int ResourceLimit
        {
            get { return BuildingEntity != null ? BuildingEntity.GetIntValue(ResourceLimitPropertyId) : 0; }
        }

        public float ResourceProductionRate
        {
            // Returns 0 unless the building is flagged as a producer, even when the entity holds a
            // value under the interval id.
            get { return BuildingEntity != null && IsResourceProducer ? BuildingEntity.GetIntValue(ResourceIntervalPropertyId) : 0; }
        }

        public int Level
        {
            get { return BuildingEntity != null ? BuildingEntity.BuildingLevel : 0; }
        }

        public string Name { get; set; }

        /// <summary>
        /// A construction takes precedence over level. NewBuilding gives Construction, Upgrading
        /// gives Upgrade, and any other construction state gives Normal, even at max level. Only
        /// with no construction does IsMaxLevel turn the result into MaxLevel.
        /// </summary>
        public ContextDefinitionItemState ContextItemState
        {
            get
            {
                ContextDefinitionItemState result = ContextDefinitionItemState.Normal;
                if (Construction != null)
                {
                    switch (Construction.State)
                    {
                        case Enums.PlayerBaseConstructionState.NewBuilding:
                            result = ContextDefinitionItemState.Construction;
                            break;
                        case Enums.PlayerBaseConstructionState.Upgrading:
                            result = ContextDefinitionItemState.Upgrade;
                            break;
                        default:
                            result = ContextDefinitionItemState.Normal;
                            break;
                    }
                }
                else if (IsMaxLevel)
                {
                    result = ContextDefinitionItemState.MaxLevel;
                }
                return result;;
            }
        }

        /// <summary>
        /// Uses the building id as the context menu definition id, so it is 0 without an entity.
        /// </summary>
        public int ContextMenuDefinitionXmlId
        {
            get { return BuildingId; }
        }

        /// <summary>
        /// The settable concrete model behind the read-only Construction property. Null makes every
        /// construction getter return None or 0.
        /// </summary>
        public PlayerBaseConstructionModel construction { get; set; }

        public IPlayerBaseUnitModel UnitModel {get; set;}

        public BuildingEntity BuildingEntity {get; set;}

        public IPlayerBaseConstructionModel Construction
        {
            get { return construction; }
        }

        public float ConstructionTime
        {
            get { return Construction != null ? Construction.BuildingTime : 0; }
        }

        public Enums.PlayerBaseConstructionState ConstructionState
        {
            get { return Construction != null ? Construction.State : Enums.PlayerBaseConstructionState.None; }
        }

        public float ConstructionFinishingTimeInFuture
        {
            get { return Construction != null ? Construction.FinishingTimeInFuture : 0; }
        }
    }
}
