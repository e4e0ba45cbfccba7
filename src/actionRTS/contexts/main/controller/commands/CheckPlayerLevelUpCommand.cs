/*
 * Turns player level-ups the player has not yet seen into a list of events. The own player's
 * current level is compared with the last seen level from the player DAO. Each level above it gets
 * one PlayerLevelUpEventVO built from that level's static data, and the whole list goes out in a
 * single dispatch. Before that the base model is synced and, once the player has reached the PvP
 * unlock level, defense info is requested. The stored last-seen level is only read here.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    using System.Collections.Generic;
    using com.elroria.actionRTS.balancing.gen;
    using com.elroria.actionRTS.balancing.gen.enums;
    using com.elroria.actionRTS.balancing.gen.vos;
    using com.elroria.actionRTS.contexts.gameplay.enums;
    using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.controller.signals;
    using com.elroria.actionRTS.contexts.main.controller.signals.vo;
    using com.elroria.actionRTS.dao;
    using com.elroria.actionRTS.entities;
    using com.elroria.actionRTS.localization.vos;
    using Core;
    using strange.extensions.command.impl;

    public class CheckPlayerLevelUpCommand : Command
    {
        [Inject]
        public PlayerLevelUpEventSignal EventSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public IRewardService RewardService { get; set; }

        [Inject]
        public GetPlayerDefenseInfoSignal GetPlayerDefenseInfoSignal { get; set; }

        public override void Execute()
        {
            PlayerEntity player = this.GameEntityService.GetOwnPlayer();
            // No own player yet means nothing to compare, so no event is sent.
            if (player == null)
            {
                return;
            }

            int lastSeenLevelUp = this.PlayerDAO.GetLastSeenLevelUp();
            int playerLevel = player.GetCurrentLevel();

            // Last seen 3 and current level 5 produce events for levels 4 and 5; an equal or lower
            // level sends nothing.
            if (playerLevel > lastSeenLevelUp)
            {
                // Runs before the loop, whose GetSlotsAvailable calls read the base service's
                // state.
                this.PlayerBaseService.SyncModelForEntities(player, player.PlayerBase);
                int requiredPvpLevel = this.StaticDataService.GetRequiredPlayerLevelToUnlockPvp();
                // Uses the current level, not each level in the list.
                if (playerLevel >= requiredPvpLevel)
                {
                        this.GetPlayerDefenseInfoSignal.Dispatch();
                }

                var eventVoList = new List<PlayerLevelUpEventVO>();

                // NOTE: we need to start from 2, because we seen level up to lastSeenLevelUp.
                while (lastSeenLevelUp < playerLevel)
                {
                    // Incremented before the lookup, so with last seen 3 the first event is for
                    // level 4 and the loop stops after level 5.
                    lastSeenLevelUp = lastSeenLevelUp + 1;

                    var playerLevelVo = this.StaticDataService.GetPlayerLevel(lastSeenLevelUp);
                    // Slots and DefenseManagementAllowed come from current state, so they are
                    // equal in every event; with PvP at level 5, the level 4 event also reports
                    // true.
                    eventVoList.Add(new PlayerLevelUpEventVO()
                    {
                        PlayerLevel = lastSeenLevelUp,
                        Rewards = this.GenerateRewardsFrom(playerLevelVo),
                        PlayerBaseSlots = this.PlayerBaseService.GetSlotsAvailable(),
                        DefenseManagementAllowed = player.GetCurrentLevel() >= requiredPvpLevel,
                        Unlocks = GenerateUnlocksFrom(playerLevelVo),
                    });
                }

                this.EventSignal.Dispatch(eventVoList);
            }
        }

        private List<RewardVO> GenerateRewardsFrom(IPlayerlevelItemNodeVO playerLevelVo)
        {
            var rewards = new List<RewardVO>();
            // A missing level entry yields an empty reward list rather than an error.
            if (playerLevelVo != null)
            {
                for (int i = 0; i < playerLevelVo.Rewards.Count; i++)
                {
                    IRewardItemNodeVO rewardVo = playerLevelVo.Rewards[i];
                    // Each reward is built from its id and value, then typed from the balancing
                    // type string.
                    RewardVO rewardVO = this.RewardService.CreateReward(rewardVo.XmlId, rewardVo.Value);
                    rewardVO.RewardType = BalancingNamesConverter.GetRewardTypeForString(rewardVo.Type);
                    rewards.Add(rewardVO);
                }
            }

            return rewards;
        }

        /// <summary>
        /// Level 1 entries count as new buildings only for the Base building type; higher levels
        /// count as upgrades whatever the type. Defense rewards are added after them as additions
        /// with their amount.
        /// </summary>
        public List<PlayerLevelUnlockVO> GenerateUnlocksFrom(IPlayerlevelItemNodeVO playerLevelVo)
        {
            var unlocks = new List<PlayerLevelUnlockVO>();

            if (playerLevelVo != null)
            {
                // Buildings whose levels unlock at this player level, looked up by the level
                // entry's Id.
                List<IBuildinglevelItemNodeVO> unlockedBuildings = this.StaticDataService.GetUnlockedBuildingsForPlayerLevel(playerLevelVo.Id);
                for (int i = 0; i < unlockedBuildings.Count; i++)
                {
                    IBuildinglevelItemNodeVO buildingLevelVO = unlockedBuildings[i];
                    IBuildingItemNodeVO buildingVO = this.StaticDataService.GetBuildingItemVOById(buildingLevelVO.BuildingId);
                    // The type string is converted once per building and reused for the Base check
                    // and the entry.
                    BuildingType buildingType = BalancingNamesConverter.GetBuildingTypeForString(buildingVO.Type);

                    // A level 1 Defense building adds nothing here, while a level 3 building of
                    // any type adds an UPGRADE.
                    if (buildingLevelVO.Level == 1 && buildingType == BuildingType.Base)
                    {
                        unlocks.Add(new PlayerLevelUnlockVO()
                        {
                            BuildingLevelId = buildingLevelVO.Id,
                            BuildingId = buildingVO.Id,
                            Name = buildingLevelVO.Name,
                            AssetName = buildingLevelVO.AssetName,
                            BuildingType = buildingType,
                            DefenseType = BalancingNamesConverter.GetDefenseTypeForString(buildingVO.DefenseType),
                            Level = buildingLevelVO.Level,
                            Type = PlayerLevelUnlockType.NEW_BUILDING
                        });
                    }
                    else if (buildingLevelVO.Level > 1)
                    {
                        unlocks.Add(new PlayerLevelUnlockVO()
                        {
                            BuildingLevelId = buildingLevelVO.Id,
                            BuildingId = buildingVO.Id,
                            Name = buildingLevelVO.Name,
                            AssetName = buildingLevelVO.AssetName,
                            BuildingType = buildingType,
                            DefenseType = BalancingNamesConverter.GetDefenseTypeForString(buildingVO.DefenseType),
                            Level = buildingLevelVO.Level,
                            Type = PlayerLevelUnlockType.UPGRADE
                        });
                    }
                }

                for (int i = 0; i < playerLevelVo.Rewards.Count; i++)
                {
                    IRewardItemNodeVO rewardVo = playerLevelVo.Rewards[i];
                    // Only defense rewards become unlocks here; GenerateRewardsFrom lists every
                    // reward, defense ones included.
                    if (BalancingNamesConverter.GetRewardTypeForString(rewardVo.Type) == RewardType.Defense)
                    {
                        IBuildinglevelItemNodeVO buildingLevelVO = this.StaticDataService.GetBuildingLevel(rewardVo.XmlId);
                        // A reward id with no matching building level is skipped without an entry.
                        if (buildingLevelVO != null)
                        {
                            IBuildingItemNodeVO buildingVO = this.StaticDataService.GetBuildingItemVOById(buildingLevelVO.BuildingId);
                            BuildingType buildingType = BalancingNamesConverter.GetBuildingTypeForString(buildingVO.Type);

                            // BuildingLevelId takes the reward's Id here, unlike the building
                            // entries above, and Amount carries the reward value.
                            unlocks.Add(new PlayerLevelUnlockVO()
                            {
                                BuildingLevelId = rewardVo.Id,
                                BuildingId = buildingVO.Id,
                                Name = buildingLevelVO.Name,
                                AssetName = buildingLevelVO.AssetName,
                                Level = buildingLevelVO.Level,
                                BuildingType = buildingType,
                                DefenseType = BalancingNamesConverter.GetDefenseTypeForString(buildingVO.DefenseType),
                                Type = PlayerLevelUnlockType.ADDITION,
                                Amount = rewardVo.Value
                            });
                        }
                    }
                }
            }

            // With a null level entry neither loop runs and the list is empty.
            return unlocks;
        }
    }
}
