/*
 * Holds one decoration placed on the battle grid: its prefab name, anchor tile, height, footprint
 * size, the tiles it covers and its rotation settings. The identity and balancing id come from
 * BattleObjectModelBase. The explicit interface members pass straight through to those base
 * members, so the same object can be used as an IBattleEntity or an IVisualComponent. Clone builds
 * a new instance with the same unique id, then CopyValuesFrom fills in the rest. Position, Size
 * and each used tile are cloned, so the copy can be moved without moving the original.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.impl
{
    [Serializable]
    public class DecorationModel : BattleObjectModelBase, ICloneable , IBattleEntity, IVisualComponent
    {
        [SerializeField] private string _prefabName;
        [SerializeField] private GridIndex _position;
        [SerializeField] private int _height;
        [SerializeField] private int _heightLevel;
        [SerializeField] private List<GridIndex> _usedTileIndexes;
        [SerializeField] private GridSize _size;
        [SerializeField] private int _defaultRotation;
        [SerializeField] private bool _randomRotation;
        [SerializeField] private int _prefabVariations;

        /// <summary>
        /// The base receives -1 as its second argument. A new decoration starts as a 1x1 footprint
        /// with an empty tile list, so GetUsedTileIndexes and CopyUsedTilesFrom never find the list
        /// unset on a fresh instance.
        /// </summary>
        public DecorationModel(ServerEntityKey id) : base(id, -1)
        {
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

        public int DefaultRotation
        {
            get { return _defaultRotation; }
            set { _defaultRotation = value; }
        }

        public bool RandomRotation
        {
            get { return _randomRotation; }
            set { _randomRotation = value; }
        }

        public int PrefabVariations
        {
            get { return _prefabVariations; }
            set { _prefabVariations = value; }
        }

        #endregion

        /// <summary>
        /// Returns the live list, not a copy, so a caller that edits it changes this decoration's
        /// footprint.
        /// </summary>
        public List<GridIndex> GetUsedTileIndexes()
        {
            return UsedTileIndexes;
        }

        /// <summary>
        /// The clone keeps the same ModelUniqueId, so the original and the copy share one identity
        /// key while their grid values are independent.
        /// </summary>
        public object Clone()
        {
            var clone = new DecorationModel(ModelUniqueId);
            clone.CopyValuesFrom(this);
            return clone;
        }

        /// <summary>
        /// Null input leaves this instance unchanged. DefaultRotation, RandomRotation and
        /// PrefabVariations are copied along with the other values.
        /// </summary>
        public void CopyValuesFrom(DecorationModel original)
        {
            // Needs original.Position, original.Size and original.UsedTileIndexes to be set,
            // because each of them is cloned or iterated. BalancingId is set here directly; the
            // base class's CopyValuesFrom is not called.
            if (original != null)
            {
                Position = (GridIndex)original.Position.Clone();
                Size = (GridSize)original.Size.Clone();
                Height = original.Height;
                PrefabName = original.PrefabName;
                HeightLevel = original.HeightLevel;
                DefaultRotation = original.DefaultRotation;
                RandomRotation = original.RandomRotation;
                PrefabVariations = original.PrefabVariations;
                CopyUsedTilesFrom(original);
                BalancingId = original.BalancingId;
            }
        }

        /// <summary>
        /// Replaces the list instead of clearing it, so a list that was handed out earlier by
        /// GetUsedTileIndexes keeps its old entries. Each GridIndex is cloned, so the two models
        /// never share tile entries.
        /// </summary>
        private void CopyUsedTilesFrom(DecorationModel original)
        {
            var tilesCount = original.UsedTileIndexes.Count;
            UsedTileIndexes = new List<GridIndex>();
            for (int i = 0; i < tilesCount; i++)
            {
                UsedTileIndexes.Add((GridIndex)original.UsedTileIndexes[i].Clone());
            }
        }

        /// <summary>
        /// Each explicit interface member only forwards to the base member of the same name, so
        /// every view of the object reads and writes the same state.
        /// </summary>
        int IVisualComponent.BalancingId
        {
            get { return BalancingId; }
        }

        ServerEntityKey IBattleEntity.ModelUniqueId {
            get { return ModelUniqueId; }
            set { ModelUniqueId = value; }
        }

        IConsumableModel IBattleEntity.CombatSlot {
            get { return CombatSlot; }
            set { CombatSlot = value; }
        }

        IConsumableModel IBattleEntity.BoosterSlot {
            get { return BoosterSlot; }
            set { BoosterSlot = value; }
        }


    }
}
