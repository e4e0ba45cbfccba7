// Stand-in for the game server's database: the players, bases, units, quests, mail and alliances
// the game server stand-in keeps, in memory and optionally in one JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Stubs.GameServer
{
    public class ConstructionState
    {
        public bool IsUpgrade;
        public int NextLevelId;
        public int FinishTs;
    }

    public class BuildingState
    {
        public int Id;
        public int LevelId;
        public ConstructionState Construction;
        /// <summary>A production building's amount at LastCollectTs (what a collect or a new rate left in it).</summary>
        public double Amount;
        public int LastCollectTs;
        /// <summary>A production rate an hour that a cheat set, instead of its level's (-1: none).</summary>
        public double Rate = -1;
    }

    public class UnitState
    {
        public int UnitId;
        public int BuildingSlotId;
        public double Xp;
        public double Health = -1;
        public int RepairFinishTs;
        public Dictionary<int, double> Consumables = new Dictionary<int, double>();
    }

    public class QuestState
    {
        public int QuestId;
        /// <summary>1 running, 2 rewarding (done, reward not taken), 3 finished.</summary>
        public int State = 1;
        public int Value;
    }

    public class MailState
    {
        public int Id;
        public int Type;
        public int FromPlayerId;
        public string FromPlayerName;
        public string Subject;
        public int Timestamp;
        public bool IsRead;
        public int BattleId;
        public string AttackerName;
        public string DefenderName;
        public Dictionary<int, int> Rewards = new Dictionary<int, int>();
    }

    public class DefenseSlotState
    {
        public int SlotId;
        public int BuildingId;
        public int Rotation;
    }

    public class PlayerState
    {
        public int Id;
        public string Password;
        public long AccountId;
        public string Name;
        public bool NameChosen;
        public string Language;
        public int CreatedTs;
        public Dictionary<int, double> Inventory = new Dictionary<int, double>();
        public Dictionary<int, double> BaseInventory = new Dictionary<int, double>();
        public Dictionary<int, double> Storage = new Dictionary<int, double>();
        public List<int> UnlockedSlots = new List<int>();
        public List<int> SupportToolLevels = new List<int>();
        /// <summary>Base buildings; Id is the player base slot id.</summary>
        public List<BuildingState> Buildings = new List<BuildingState>();
        public List<UnitState> Units = new List<UnitState>();
        /// <summary>Defense buildings; Id is a number of this player's own.</summary>
        public List<BuildingState> DefenseBuildings = new List<BuildingState>();
        public int DefenseMapId;
        public List<DefenseSlotState> DefenseSlots = new List<DefenseSlotState>();
        public Dictionary<int, int[]> SagaStars = new Dictionary<int, int[]>();
        public List<QuestState> Quests = new List<QuestState>();
        public List<MailState> Mail = new List<MailState>();
        public int AllianceId;
        public int AllianceRankId;
        public int SyncedLevel = 1;
        public int PvpOpponentId;
        public int PvpBattleId;
        public int PvpChestStars;
        public bool IsBot;
    }

    public class ChatState
    {
        public int Id;
        public int Timestamp;
        public int PlayerId;
        public string PlayerName;
        public int RankId;
        public string Text;
        public int Type;
    }

    public class AllianceState
    {
        public int Id;
        public string Name;
        public string ExternalDescription;
        public string InternalDescription;
        /// <summary>Member player id to alliance rank xml id.</summary>
        public Dictionary<int, int> Members = new Dictionary<int, int>();
        public List<ChatState> Chat = new List<ChatState>();
    }

    /// <summary>
    /// Everything the server keeps. Save and Load use one JSON file, so a restarted server still
    /// knows its players.
    /// </summary>
    public class GameWorld
    {
        public int NextPlayerId = 1000;
        public int NextAllianceId = 1;
        public int NextMessageId = 1;
        public Dictionary<int, PlayerState> Players = new Dictionary<int, PlayerState>();
        public Dictionary<int, AllianceState> Alliances = new Dictionary<int, AllianceState>();
        /// <summary>Receipts issued through the test purchase hook, and whether they were spent.</summary>
        public Dictionary<string, bool> TestReceipts = new Dictionary<string, bool>();
        public int NextBattleId = 1;   // PvE and PvP battles alike
        /// <summary>Saved PvP battle replays by battle id.</summary>
        public Dictionary<int, byte[]> Replays = new Dictionary<int, byte[]>();
        /// <summary>Point events, prime day and retention chest window by player id.</summary>
        public Dictionary<int, PlayerEventsState> Events = new Dictionary<int, PlayerEventsState>();
        public int NextEventId = 1;

        public static GameWorld Load(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return new GameWorld();
            return JsonConvert.DeserializeObject<GameWorld>(File.ReadAllText(path)) ?? new GameWorld();
        }

        public void Save(string path)
        {
            if (string.IsNullOrEmpty(path)) return;
            string temp = path + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(this, Formatting.Indented));
            if (File.Exists(path)) File.Delete(path);
            File.Move(temp, path);
        }
    }
}
