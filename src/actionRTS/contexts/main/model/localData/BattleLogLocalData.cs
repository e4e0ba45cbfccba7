/*
 * SQLite row for one recorded battle. Settings, starting amounts and versions are stored as
 * columns, and the replay init data as a serialized blob. It also carries in-memory lists of
 * actions and support tool use that this table does not store.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.model.network;
using com.elroria.actionRTS.utils.helpers;
using SQLite4Unity3d;

namespace com.elroria.actionRTS.contexts.main.model.localData
{
    [Table("Battle")]
    public class BattleLogLocalData
    {
        /// <summary>
        /// Both ignored collections start empty, so actions and tool counts can be added without
        /// null checks.
        /// </summary>
        public BattleLogLocalData()
        {
            Actions = new List<BattleActionLogLocalData>();
            SupportToolsUsed = new Dictionary<int, int>();
        }

        /// <summary>
        /// AutoIncrement lets the database assign the id on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int BattleId { get; set; }

        public int BattleType { get; set; }

        public long StartTime { get; set; }

        public int SagaMapLevelId { get; set; }

        public int Difficulty { get; set; }

        public string MapVersion { get; set; }

        public string BalancingVersion { get; set; }

        public bool Finished { get; set; }

        public long FuelAmount { get; set; }

        public int AllowedUnitAmount { get; set; }

        public long HardCurrencyAmount { get; set; }

        public long SupportToolPoints { get; set; }

        public int PvpMapLayoutId { get; set; }

        public string SettingName { get; set; }

        public bool ResetForTeaching { get; set; }

        [Column("BattleInitData")]
        public byte[] SerializedBattleInitData
        {
            // Serializes the current BattleInitData each time the column is read, and replaces it
            // when written.
            get { return SerializationHelper.SerializeObject(BattleInitData); }
            set { BattleInitData = SerializationHelper.Deserialize<ReplayBattleInitData>(value); }
        }

        [Ignore]
        public ReplayBattleInitData BattleInitData { get; set; }

        [Ignore]
        public Dictionary<int, int> SupportToolsUsed { get; set; }

        [Ignore]
        public List<BattleActionLogLocalData> Actions { get; set; }
    }
}
