/*
 * Reads the own player's experience and resource totals for display. Current values come from the
 * game entity service, and experience bounds come from the static player-level table.
 */
using UnityEngine;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.balancing.gen.vos;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public class ResourcesService : IResourcesService
    {
        [Inject]
        public IGameEntityService GameEntityService
        {
            get; set;
        }

        [Inject]
        public IStaticDataService StaticDataService
        {
            get; set;
        }

        public ResourcesService () : base ()
        {
        }

        /// <summary>
        /// Lower bound of the current level's experience range: the XP the current level requires,
        /// or 0 when the table has no entry for it.
        /// </summary>
        public long GetPlayerMinExperiencePoints()
        {
            IPlayerlevelItemNodeVO level = StaticDataService.GetPlayerLevel(GameEntityService.GetOwnPlayer().GetCurrentLevel());
            return level != null ? level.RequiredXp : 0;
        }

        /// <summary>
        /// Upper bound is the next level's required XP, so level 10 at 5000 and level 11 at 7000
        /// give a 5000–7000 range. When the next level has no entry, the player's own XP is
        /// returned, so the current value equals the maximum.
        /// </summary>
        public long GetPlayerMaxExperiencePoints()
        {
            IPlayerlevelItemNodeVO level = StaticDataService.GetPlayerLevel(GameEntityService.GetOwnPlayer().GetCurrentLevel() + 1);
            return level != null ? level.RequiredXp : GameEntityService.GetOwnPlayer().GetExpPoints();
        }

        public long GetPlayerExperiencePoints()
        {
            return GameEntityService.GetOwnPlayer().GetExpPoints();
        }

        public long GetPlayerMaxFuelAmount()
        {
            return GameEntityService.GetOwnPlayer().GetFuelStorageCapacity();
        }

        public long GetPlayerFuelAmount()
        {
            return GameEntityService.GetOwnPlayer().GetFuel();
        }

        public long GetPlayerMaxSteelAmount()
        {
            return GameEntityService.GetOwnPlayer().GetSteelStorageCapicity();
        }

        public long GetPlayerSteelAmount()
        {
            return GameEntityService.GetOwnPlayer().GetSteel();
        }

        public long GetPlayerHardCurrencyAmount()
        {
            return GameEntityService.GetOwnPlayer().GetHardCurrency();
        }

        public bool DeductPlayerFuelUsed(long fuelDelta)
        {
            return false;
        }

        public bool DeductPlayerSteelUsed(long steelDelta)
        {
            return false;
        }

        public bool DeductPlayerHardCurrencyUsed(long hardCurrencyDelta)
        {
            return false;
        }
    }
}
