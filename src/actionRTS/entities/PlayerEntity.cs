/*
 * Models a player: its own entity values give hard currency, experience and PvP points, while
 * fuel, steel and their storage capacities come from the attached PlayerBase. Levels are derived
 * from experience by walking the player level entries from the balancing model. Those entries must
 * be sorted by ascending RequiredXp for both level methods to agree.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.entities;
using com.elroria.gameEntity;
using com.elroria.gameEntity.model;
using com.elroria.actionRTS.contexts.main.enums;


namespace com.elroria.actionRTS.entities
{
    public class PlayerEntity : AGameEntity
    {
        private readonly BalancingModel balancingModel;

        public PlayerEntity(IGameEntityToken gameEntityToken, BalancingModel balancingModel) : base(gameEntityToken)
        {
            this.balancingModel = balancingModel;
            Units = new List<UnitEntity>();
        }

        public List<UnitEntity> Units { get; private set; }

        public PlayerBaseEntity PlayerBase { get; set; }

        public PlayerStorageEntity PlayerStorage { get; set; }

        public string Name { get; set; }

        public void AddUnit(UnitEntity unit)
        {
            Units.Add(unit);
        }

        public long GetHardCurrency()
        {
            return GetLongValue(101000001);
        }

        public long GetExpPoints()
        {
            return GetLongValue(101003001);
        }

        public long GetFuel()
        {
            // With no base attached yet the resource reads as 0, and the fuel, steel and capacity
            // getters all behave this way.
            if (PlayerBase != null)
            {
                return PlayerBase.GetLongValue(101000002);
            }
            return 0;
        }

        public long GetSteel()
        {
            if (PlayerBase != null)
            {
                return PlayerBase.GetLongValue(101000003);
            }
            return 0;
        }

        public int GetCurrentLevel()
        {
            long currentXP = GetExpPoints();
            List<IPlayerlevelItemNodeVO> playerLevels = balancingModel.GetItemsByIdMask<IPlayerlevelItemNodeVO>(100000013);

            // Scans from the highest level down and returns the first whose RequiredXp the player
            // has reached. With entries needing 0, 100 and 250 XP, 180 XP fails the 250 check and
            // returns the level of the 100 entry.
            for (int i = playerLevels.Count - 1; i >= 0; --i)
            {
                if (currentXP >= playerLevels[i].RequiredXp)
                {
                    return playerLevels[i].Level;
                }
            }
            // Reached only when no entry's RequiredXp is met, for example when the list is empty.
            return 1;
        }

        public bool GetNextLevel(out int nextLevel, out long requiredXp)
        {
            long currentXp = GetExpPoints();
            List<IPlayerlevelItemNodeVO> playerLevels = balancingModel.GetItemsByIdMask<IPlayerlevelItemNodeVO>(100000013);

            // Scans upward for the first level not yet reached: with the same 0, 100 and 250
            // entries and 180 XP, it sets nextLevel to the 250 entry's level and requiredXp to
            // 250.
            for (int i = 0; i < playerLevels.Count; ++i)
            {
                IPlayerlevelItemNodeVO nextPlayerLevelWitReward = playerLevels[i];
                if (currentXp >= nextPlayerLevelWitReward.RequiredXp)
                {
                    continue;
                }
                nextLevel = nextPlayerLevelWitReward.Level;
                requiredXp = nextPlayerLevelWitReward.RequiredXp;
                return true;
            }
            // When every level is reached or there are no entries, both outputs are 0 and the
            // result is false.
            nextLevel = 0;
            requiredXp = 0;
            return false;
        }

        public long GetFuelStorageCapacity()
        {
            if (PlayerBase != null)
            {
                return PlayerBase.GetLongValue(101002001);
            }
            return 0;
        }

        public long GetSteelStorageCapicity()
        {
            if (PlayerBase != null)
            {
                return PlayerBase.GetLongValue(101002002);
            }
            return 0;
        }

        public int GetPvpPoints()
        {
            return GetIntValue(101000006);
        }
    }
}
