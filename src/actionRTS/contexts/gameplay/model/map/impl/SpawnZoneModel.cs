/*
 * Holds one spawn zone on the battle map: the tiles it covers, the tile the view focuses on, and
 * the IsDefault and IsSelected flags. MapModel changes IsSelected when its selected index changes,
 * and it reads FocusTile and the tile list from whichever zone is selected. Cloning runs through
 * the CopyValuesFrom override, which first lets the base class copy its values and then rebuilds
 * the tile list.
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
    public class SpawnZoneModel : BattleObjectModelBase, ICloneable , IBattleEntity
    {
        [SerializeField] private bool _isDefault;
        [SerializeField] private bool _isSelected;
        [SerializeField] private List<GridIndex> _tilesInZone;
        [SerializeField] private GridIndex _focusTile;

        /// <summary>
        /// The base receives -1 as its second argument. A new zone is not default and not selected,
        /// and its tile list is empty.
        /// </summary>
        public SpawnZoneModel(ServerEntityKey uniqueId) : base(uniqueId, -1)
        {
            IsDefault = false;
            IsSelected = false;
            TilesInZone = new List<GridIndex>();
        }

        #region properties

        public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; }
        }

        public List<GridIndex> TilesInZone
        {
            get { return _tilesInZone; }
            set { _tilesInZone = value; }
        }

        public GridIndex FocusTile
        {
            get { return _focusTile; }
            set { _focusTile = value; }
        }

        #endregion

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<GridIndex> GetIndicesOfTilesInZone()
        {
            return TilesInZone;
        }

        /// <summary>
        /// Does a linear search of the tile list. A match depends on how GridIndex compares for
        /// equality.
        /// </summary>
        public bool ContainsTile(GridIndex tile)
        {
            return GetIndicesOfTilesInZone().Contains(tile);
        }

        public object Clone()
        {
            var clone = new SpawnZoneModel(this.ModelUniqueId);
            clone.CopyValuesFrom(this);
            return clone;
        }

        /// <summary>
        /// The base values are copied first. Zone fields are copied only when the source is a
        /// SpawnZoneModel. Tiles are appended to the current list, so on a zone that already has
        /// tiles the lists are merged, not replaced. A fresh clone has an empty list. Each tile is
        /// rebuilt from its Row and Column, so no GridIndex is shared.
        /// </summary>
        public override void CopyValuesFrom(BattleObjectModelBase original)
        {
            base.CopyValuesFrom(original);
            var zone = original as SpawnZoneModel;
            if (zone != null)
            {
                IsDefault = zone.IsDefault;
                IsSelected = zone.IsSelected;
                var count = zone.TilesInZone.Count;
                for (int i = 0; i < count; i++)
                {
                    var tile = zone.TilesInZone[i];
                    TilesInZone.Add(new GridIndex(tile.Row, tile.Column));
                }
            }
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
