/*
 * Holds the terrain of a battle map: a prefab name and a grid offset, along with the identity and
 * slot members from BattleObjectModelBase. MapModel keeps one instance as its Terrain and shares
 * it with clones of the map. Clone and the CopyValuesFrom override copy the base values first and
 * then the terrain fields.
 */
using System;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.impl
{
    [Serializable]
    public class TerrainModel : BattleObjectModelBase, ICloneable , IBattleEntity, ITerrainModel
    {
        [SerializeField] private string _prefabName;
        [SerializeField] private GridIndex _offset;
        public TerrainModel(ServerEntityKey id) : base(id, -1)
        {
        }

        #region properties

        public string PrefabName
        {
            get { return _prefabName; }
            set { _prefabName = value; }
        }

        public GridIndex Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        #endregion

        public object Clone()
        {
            var clone = new TerrainModel(ModelUniqueId);
            clone.CopyValuesFrom(this);
            return clone;
        }

        /// <summary>
        /// Only the base values are copied when the source is not a TerrainModel. Offset is
        /// assigned directly instead of through GridIndex.Clone.
        /// </summary>
        public override void CopyValuesFrom(BattleObjectModelBase original)
        {
            base.CopyValuesFrom(original);
            var terrain = original as TerrainModel;
            if (terrain != null)
            {
                Offset = terrain.Offset;
                PrefabName = terrain.PrefabName;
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
