/*
 * Answers resource queries during a battle. Fuel and hard currency come from the battle model held
 * by IBattleService while one exists, and otherwise from the own player entity. Experience, steel
 * and storage capacity are read from the player and the static level data. Deductions change only
 * the battle model's amounts, and a missing player or battle yields 0 or false.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.model.battle.impl;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.entities;
using com.elroria.gameEntity.model;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services.impl
{
    /// <summary>
    /// The player's resources as seen inside a battle: fuel and hard currency are the amounts
    /// the battle started with (kept on the battle model) minus what was spent in it; experience
    /// and steel are the player's own.
    /// </summary>
    public class BattleResourcesService : IResourcesService
    {
        [Inject]
        public IBattleService BattleService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        /// <summary>
        /// This is null when the service is not injected or holds no battle model, which switches
        /// fuel and hard currency over to the player's values.
        /// </summary>
        private BattleModel Battle
        {
            get { return BattleService != null ? BattleService.BattleModel : null; }
        }

        public long GetPlayerMinExperiencePoints()
        {
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            if (player == null)
            {
                return 0;
            }
            // The minimum is the XP the current level requires. For example, with level 5
            // requiring 1000 and level 6 requiring 2500, the range is 1000 to 2500.
            IPlayerlevelItemNodeVO level = StaticDataService.GetPlayerLevel(player.GetCurrentLevel());
            return level != null ? level.RequiredXp : 0;
        }

        public long GetPlayerMaxExperiencePoints()
        {
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            if (player == null)
            {
                return 0;
            }
            IPlayerlevelItemNodeVO level = StaticDataService.GetPlayerLevel(player.GetCurrentLevel() + 1);
            // At a level with no next entry, the maximum is the player's own XP, so the range ends
            // where the player stands.
            return level != null ? level.RequiredXp : player.GetExpPoints();
        }

        public long GetPlayerExperiencePoints()
        {
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            return player != null ? player.GetExpPoints() : 0;
        }

        public long GetPlayerMaxFuelAmount()
        {
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            // Without a player, the maximum fuel falls back to the current fuel amount.
            return player != null ? player.GetFuelStorageCapacity() : GetPlayerFuelAmount();
        }

        public long GetPlayerFuelAmount()
        {
            if (Battle != null)
            {
                return Battle.PlayerFuelAmount;
            }
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            return player != null ? player.GetFuel() : 0;
        }

        public long GetPlayerMaxSteelAmount()
        {
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            return player != null ? player.GetSteelStorageCapicity() : 0;
        }

        public long GetPlayerSteelAmount()
        {
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            return player != null ? player.GetSteel() : 0;
        }

        public long GetPlayerHardCurrencyAmount()
        {
            if (Battle != null)
            {
                return Battle.PlayerHardCurrencyAmount;
            }
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            return player != null ? player.GetHardCurrency() : 0;
        }

        /// <summary>
        /// Takes fuel spent in battle from the battle's fuel; false (and nothing taken) when there
        /// is not enough.
        /// </summary>
        public bool DeductPlayerFuelUsed(long fuelDelta)
        {
            // A negative delta or too little fuel is refused and nothing is taken. For example,
            // with 40 fuel a delta of 50 returns false and leaves 40, while a delta of 40 returns
            // true and leaves 0.
            if (Battle == null || fuelDelta < 0 || Battle.PlayerFuelAmount < fuelDelta)
            {
                return false;
            }
            Battle.PlayerFuelAmount -= fuelDelta;
            return true;
        }

        /// <summary>
        /// Steel is not spent in battles.
        /// </summary>
        public bool DeductPlayerSteelUsed(long steelDelta)
        {
            // Returns false for every input and changes nothing.
            return false;
        }

        public bool DeductPlayerHardCurrencyUsed(long hardCurrencyDelta)
        {
            if (Battle == null || hardCurrencyDelta < 0 || Battle.PlayerHardCurrencyAmount < hardCurrencyDelta)
            {
                return false;
            }
            // Only the battle model's amount drops; the player entity is left unchanged.
            Battle.PlayerHardCurrencyAmount -= hardCurrencyDelta;
            return true;
        }
    }
}
