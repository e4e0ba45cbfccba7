/*
 * SQLite row for one logged battle action. Path, target position and visual actions live as
 * objects in memory and are stored as byte blobs. Each Serialized property serializes its object
 * when read and deserializes into it when written, while [Ignore] keeps the objects themselves out
 * of the table.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.utils.helpers;
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.model.localData
{
    [Table("BattleAction")]
    public class BattleActionLogLocalData
    {
        public BattleActionLogLocalData()
        {
        }

        /// <summary>
        /// Numbers the actions of one battle from 1; actions of several stored battles share numbers.
        /// </summary>
        public int BattleActionId { get; set; }

        /// <summary>
        /// Holds the battle this action belongs to. Together with the per-battle BattleActionId, it
        /// picks out one action.
        /// </summary>
        public int BattleId { get; set; }

        public int ActionType { get; set; }

        public long UnitId { get; set; }

        public long TargetId { get; set; }

        public bool UseHardCurrency { get; set; }

        [Column("Path")]
        public byte[] SerializedPath
        {
            get { return SerializationHelper.SerializeObject(Path); }
            set { Path = SerializationHelper.Deserialize<List<GridIndex>>(value); }
        }

        [Ignore]
        public List<GridIndex> Path { get; set; }

        [Column("TargetPosition")]
        public byte[] SerializedTargetPosition
        {
            get { return SerializationHelper.SerializeObject(TargetPosition); }
            // TargetPosition is a single GridIndex, so it goes through DeserializeStruct, while
            // the two list columns use Deserialize.
            set { TargetPosition = SerializationHelper.DeserializeStruct<GridIndex>(value); }
        }

        [Ignore]
        public GridIndex TargetPosition { get; set; }

        [Column("VisualActions")]
        public byte[] SerializedVisualActions
        {
            get { return SerializationHelper.SerializeObject(VisualActions); }
            set { VisualActions = SerializationHelper.Deserialize<List<LogicActionModel>>(value); }
        }

        [Ignore]
        public List<LogicActionModel> VisualActions { get; set; }
    }
}
