/*
 * Holds one star or rating object placed on the battle grid: its prefab, position, footprint,
 * height, rotation settings and whether it has been collected. One instance serves as a battle
 * entity, a collectible, a visual component, a defense item and a context menu item. Most of the
 * context menu and defense members return fixed values, because the object has no level, slot or
 * construction state. The explicit interface members all forward to the ModelUniqueId and
 * BalancingId of BattleObjectModelBase. Clone keeps both ids and deep-copies the grid values
 * through CopyValuesFrom.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.defense;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.impl
{
    [Serializable]
    public class RatingObjectModel : BattleObjectModelBase, ICloneable, IContextMenuItemModel, IBattleEntity, ICollectible, IVisualComponent, IDefenseItemModel
    {
        [SerializeField] private string _prefabName;
        [SerializeField] private GridIndex _position;
        [SerializeField] private int _height;
        [SerializeField] private int _heightLevel;
        [SerializeField] private List<GridIndex> _usedTileIndexes;
        [SerializeField] private GridSize _size;
        [SerializeField] private bool _isCollected;
        [SerializeField] private int _defaultRotation;
        [SerializeField] private bool _randomRotation;

        /// <summary>
        /// New objects start 1 high, not collected, as a 1x1 footprint, with an empty tile list.
        /// </summary>
        public RatingObjectModel(ServerEntityKey uniqueId, int balancingId) : base(uniqueId, balancingId)
        {
            Height = 1;
            IsCollected = false;
            Size = new GridSize { Rows = 1, Columns = 1 };
            UsedTileIndexes = new List<GridIndex>();
        }

        #region properties

        public string PrefabName
        {
            get { return _prefabName; }
            set { _prefabName = value; }
        }

        public GridIndex Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public int HeightLevel
        {
            get { return _heightLevel; }
            set { _heightLevel = value; }
        }

        public List<GridIndex> UsedTileIndexes
        {
            get { return _usedTileIndexes; }
            set { _usedTileIndexes = value; }
        }

        public GridSize Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public bool IsCollected
        {
            get { return _isCollected; }
            set { _isCollected = value; }
        }
        public int DefaultRotation
        {
            get { return _defaultRotation; }
            set { _defaultRotation = value; }
        }
        /// <summary>
        /// Fixed to RatingObject whatever the state of the instance.
        /// </summary>
        public DefenseType DefenseType
        {
            get { return DefenseType.RatingObject; }
        }

        /// <summary>
        /// Returns null for every target type, so callers get no list of tiles.
        /// </summary>
        public List<GridIndex> GetTilesInRangeWithShadowing(UnitType targetType)
        {
            return null;
        }

        public bool RandomRotation
        {
            get { return _randomRotation; }
            set { _randomRotation = value; }
        }

        #endregion

        /// <summary>
        /// Returns the live list. Callers that change it change this object's footprint.
        /// </summary>
        public List<GridIndex> GetUsedTileIndexes()
        {
            return UsedTileIndexes;
        }

        public object Clone()
        {
            // BalancingId goes in through the constructor because CopyValuesFrom does not copy it.
            var clone = new RatingObjectModel(ModelUniqueId, BalancingId);
            clone.CopyValuesFrom(this);
            return clone;
        }

        /// <summary>
        /// Null input is ignored. Size and Position are cloned so the copy can move without moving
        /// the original.
        /// </summary>
        public void CopyValuesFrom(RatingObjectModel ratingObject)
        {
            // Needs the source's Size, Position and UsedTileIndexes to be set.
            if (ratingObject != null)
            {
                Size = (GridSize)ratingObject.Size.Clone();
                Height = ratingObject.Height;
                PrefabName = ratingObject.PrefabName;
                HeightLevel = ratingObject.HeightLevel;
                IsCollected = ratingObject.IsCollected;
                Position = (GridIndex)ratingObject.Position.Clone();
                DefaultRotation = ratingObject.DefaultRotation;
                RandomRotation = ratingObject.RandomRotation;
                CopyUsedTilesFrom(ratingObject);
            }
        }

        /// <summary>
        /// Replaces the list with a new one and clones each entry, so the copy and the original
        /// share no GridIndex.
        /// </summary>
        private void CopyUsedTilesFrom(RatingObjectModel original)
        {
            var tilesCount = original.UsedTileIndexes.Count;
            UsedTileIndexes = new List<GridIndex>();
            for (int i = 0; i < tilesCount; i++)
            {
                UsedTileIndexes.Add((GridIndex)original.UsedTileIndexes[i].Clone());
            }
        }

        /// <summary>
        /// The context menu values below are constants. The level is 0 and the slot is 0, the state
        /// is Normal, there is no construction time or state, and the object counts as max level.
        /// </summary>
        public string Name
        {
            get { return "battle_starObject_name"; }
        }

        public int Level
        {
            get { return 0; }
        }

        public int SlotId
        {
            get { return 0; }
        }

        public ContextDefinitionItemState ContextItemState
        {
            get { return ContextDefinitionItemState.Normal; }
        }

        /// <summary>
        /// The context menu definition is chosen by the balancing id of this object.
        /// </summary>
        public int ContextMenuDefinitionXmlId
        {
            get { return BalancingId; }
        }

        public float ConstructionTime
        {
            get { return 0f; }
        }

        public PlayerBaseConstructionState ConstructionState
        {
            get { return PlayerBaseConstructionState.None; }
        }

        public float ConstructionFinishingTimeInFuture
        {
            get { return 0f; }
        }

        public bool IsMaxLevel { get { return true; } }

        public int RequiredPlayerLevelToUpgrade { get { return 1; } }

        int IVisualComponent.BalancingId
        {
            get { return BalancingId; }
        }

        /// <summary>
        /// Several interfaces each declare ModelUniqueId and BalancingId. Every explicit version
        /// reads the same base member. Only the IBattleEntity version can set the id.
        /// </summary>
        ServerEntityKey IBattleEntity.ModelUniqueId
        {
            get { return ModelUniqueId; }
            set { this.ModelUniqueId = value; }
        }

        IConsumableModel IBattleEntity.CombatSlot {
            get { return CombatSlot; }
            set { CombatSlot = value; }
        }

        IConsumableModel IBattleEntity.BoosterSlot {
            get { return BoosterSlot; }
            set { BoosterSlot = value;}
        }

        ServerEntityKey IDefenseItemModel.ModelUniqueId
        {
            get { return ModelUniqueId; }
        }


        int IDefenseItemModel.BalancingId
        {
            get { return BalancingId; }
        }


        ServerEntityKey IContextMenuItemModel.ModelUniqueId
        {
            get { return ModelUniqueId; }
        }

        int IContextMenuItemModel.BalancingId
        {
            get { return BalancingId; }
        }
    }
}
