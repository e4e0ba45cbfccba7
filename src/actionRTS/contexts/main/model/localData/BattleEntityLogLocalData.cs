/*
 * SQLite row storing one serialized battle entity for a battle. The entity is written as a blob,
 * and its own and parent token fields are copied into six int columns. Those six columns and
 * BattleId form one seven-column unique index, so a battle cannot hold two rows with the same
 * entity and parent identity. Key columns that are never filled stay at -1.
 */
using System;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.utils.helpers;
using UnityEngine;
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.model.localData
{
    [Table("BattleEntity")]
    public class BattleEntityLogLocalData
    {
        private IBattleEntity battleEntity = null;

        public BattleEntityLogLocalData()
        {
        }

        /// <summary>
        /// All seven key properties share the index name BattleEntityKey, and Order sets each
        /// column's position in it.
        /// </summary>
        [Indexed(Name = "BattleEntityKey", Order = 1, Unique = true)]
        public int BattleId { get; set; }

        /// <summary>
        /// -1 is the value kept when the entity has no token to copy from.
        /// </summary>
        private int _entityId = -1;
        [Indexed(Name = "BattleEntityKey", Order = 2, Unique = true)]
        public int EntityId
        {
            get { return _entityId; }
            set { _entityId = value; }
        }
        
        private int _elementId = -1;
        [Indexed(Name = "BattleEntityKey", Order = 3, Unique = true)]
        public int ElementId
        {
            get { return _elementId; }
            set { _elementId = value; }
        }

        private int _type = -1;
        [Indexed(Name = "BattleEntityKey", Order = 4, Unique = true)]
        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _parentEntityId = -1;
        [Indexed(Name = "BattleEntityKey", Order = 5, Unique = true)]
        public int ParentEntityId
        {
            get { return _parentEntityId; }
            set { _parentEntityId = value; }
        }

        private int _parentElementId = -1;
        [Indexed(Name = "BattleEntityKey", Order = 6, Unique = true)]
        public int ParentElementId
        {
            get { return _parentElementId; }
            set { _parentElementId = value; }
        }

        private int _parentType = -1;
        [Indexed(Name = "BattleEntityKey", Order = 7, Unique = true)]
        public int ParentType
        {
            get { return _parentType; }
            set { _parentType = value; }
        }

        [Column("Entity")]
        public byte[] SerializedEntity
        {
            get { return SerializationHelper.SerializeObject(BattleEntity); }
            // Loading writes the backing field directly, skipping the BattleEntity setter. A
            // loaded row therefore keeps the id columns read from the table instead of recomputing
            // them.
            set { this.battleEntity = SerializationHelper.Deserialize<IBattleEntity>(value); }
        }

        [Ignore]
        public IBattleEntity BattleEntity
        {
            get { return battleEntity; }
            // Copies the three token fields only when the entity token is present, and likewise
            // for the parent token. A missing token leaves those columns at -1 or at whatever they
            // held before. The value must be non-null, since its ModelUniqueId is read at once.
            set
            {
                battleEntity = value;
                if (battleEntity.ModelUniqueId.EntityToken != null)
                {
                    _entityId = battleEntity.ModelUniqueId.EntityToken.EntityId;
                    _elementId = battleEntity.ModelUniqueId.EntityToken.ElementId;
                    _type = battleEntity.ModelUniqueId.EntityToken.Type;
                }

                if (battleEntity.ModelUniqueId.ParentToken != null)
                {
                    _parentEntityId = battleEntity.ModelUniqueId.ParentToken.EntityId;
                    _parentElementId = battleEntity.ModelUniqueId.ParentToken.ElementId;
                    _parentType = battleEntity.ModelUniqueId.ParentToken.Type;
                }
            }
        }
    }
}
