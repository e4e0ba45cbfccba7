/*
 * Keeps the client state of a prime-days offer in one PrimeDaysModel, which is changed in place
 * and handed out by GetPrimeDaysInfo. UpdatePrimeDays stores the server values, fills price and
 * bonus fields from the static entry for the set and day, rebuilds the rewards and restarts a
 * local countdown. UpdatePrimeDayRewards refreshes the reward count, entity lists and rewards, and
 * leaves the timer and prices alone. Remaining time is the last received seconds minus the real
 * time elapsed since then. A new event id resets AlreadyDisplayedDialog to false.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.model.PrimeDays;
using com.elroria.actionRTS.contexts.main.model.PrimeTime;
using com.elroria.actionRTS.dao;
using com.elroria.externalLogging.vos;
using com.elroria.ggLog;
using Opencoding.Console;
using UnityEngine;
using Gen.Com.Elroria.Rts.Entities.Base;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;

using com.elroria.actionRTS.balancing.gen.vos;
using Assets.Source.com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.assetbundle.locale.model;
using LogType = UnityEngine.LogType;
using Random = UnityEngine.Random;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public class PrimeDaysService : IPrimeDaysService
    {
        /// <summary>
        /// GetPrimeDaysInfo returns this same instance, so callers holding it see every later
        /// update.
        /// </summary>
        private readonly PrimeDaysModel PrimeDaysInfo = new PrimeDaysModel();

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public ILocaleModel LocaleModel { get; set; }

        [Inject]
        public IRewardService RewardService { get; set; }

        public bool AlreadyDisplayedDialog { get; set; }
        public int EventId { get; set; }

        /// <summary>
        /// This pair anchors the countdown. Both are set together, and only in UpdatePrimeDays.
        /// </summary>
        private float TimeWhenWasUpdated;
        private int RemainingTime;

        /// <summary>
        /// Example: 600 s received at realtime 100.0 and read at 250.7 gives 600 - 150.7 = 449.3,
        /// truncated to 449. After 600 s the result is clamped to 0. Before any update both fields
        /// are 0, so the result is 0.
        /// </summary>
        public int GetTimeRemaining()
        {
            var timeNow = Time.realtimeSinceStartup;

            var actualTime = RemainingTime - (timeNow - TimeWhenWasUpdated);

            if (actualTime < 0)
                actualTime = 0;

            return (int)actualTime;
        }

        /// <summary>
        /// Leaves RemainingTime, BoughtHC, the price fields and the countdown anchor unchanged.
        /// </summary>
        public void UpdatePrimeDayRewards(int activePrimeDaySetId, int activePrimeDay, int rewardsCount, List<DataIBaseBuildingViewNetwork> buildings, List<DataIUnitEntityViewNetwork> units, List<DataEntityUpdateNetwork> entities)
        {
            PrimeDaysInfo.ActivePrimeDaySetId = activePrimeDaySetId;
            PrimeDaysInfo.ActivePrimeDay = activePrimeDay;
            PrimeDaysInfo.RewardsCount = rewardsCount;
            PrimeDaysInfo.Buildings = buildings;
            PrimeDaysInfo.Units = units;
            PrimeDaysInfo.Entities = entities;

            // UpdateRewards leaves the reward list empty when the set id and day have no entry in
            // static data.
            var primeDay = StaticDataService.GetPrimeDay(activePrimeDaySetId, activePrimeDay);
            UpdateRewards(primeDay);
        }

        /// <summary>
        /// The model's RemainingTime holds the raw seconds here; GetPrimeDaysInfo later overwrites
        /// it with the live value. The countdown anchor is taken after the static-data lookups.
        /// </summary>
        public void UpdatePrimeDays(int remainingSeconds, int activePrimeDaySetId, int activePrimeDay, int boughtHC, int eventId)
        {
            PrimeDaysInfo.RemainingTime = remainingSeconds;
            PrimeDaysInfo.ActivePrimeDaySetId = activePrimeDaySetId;
            PrimeDaysInfo.ActivePrimeDay = activePrimeDay;
            PrimeDaysInfo.BoughtHC = boughtHC;

            var primeDay = StaticDataService.GetPrimeDay(activePrimeDaySetId, activePrimeDay);

            UpdatePrimeDayDataFromStaticData(primeDay);
            UpdateRewards(primeDay);

            TimeWhenWasUpdated = Time.realtimeSinceStartup;
            RemainingTime = remainingSeconds;

            // The same id keeps the current dialog flag. EventId starts at 0, so the first
            // non-zero id clears the flag.
            if (EventId != eventId)
            {
                EventId = eventId;
                AlreadyDisplayedDialog = false;
            }
        }

        /// <summary>
        /// The rate and currency symbol are looked up even when primeDay is null. In that case
        /// every other field keeps its earlier value.
        /// </summary>
        private void UpdatePrimeDayDataFromStaticData(IPrimedayItemNodeVO primeDay)
        {
            var currentEuroValue = StaticDataService.GetMoneyConversionRate(LocaleModel.CurrentCountryCode);
            HardcodedSolutionToGetCurrencySymbol(LocaleModel.CurrentCountryCode);

            if (primeDay != null)
            {
                PrimeDaysInfo.HardCurrencyToBuy = primeDay.HardCurrencyToBuy;
                // The static value is multiplied by the rate and rounded to the nearest integer.
                // For example, 4.99 * 4.3 = 21.457 gives 21. A rate of 0 or less gives 0.
                PrimeDaysInfo.RealCurrencyValue = currentEuroValue > 0 ? Mathf.RoundToInt(primeDay.RealCurrencyValue * currentEuroValue) : 0;
                PrimeDaysInfo.HardCurrencyValue = primeDay.HardCurrencyValue;
                PrimeDaysInfo.CountBuyable = primeDay.CountBuyable;
                PrimeDaysInfo.ShownPercentBonus = primeDay.ShownPercentBonus;
                PrimeDaysInfo.MinLifeTimeValue = primeDay.MinLifeTimeValue;
                PrimeDaysInfo.SpecialRewardVO = UpdateSpecialReward(primeDay);
            }
        }

        /// <summary>
        /// Walks the rewards in order and returns the special reward for the first building reward
        /// whose building id matches the case below. Non-building rewards and other buildings are
        /// skipped, and null is returned when nothing matches.
        /// </summary>
        private PrimeDaySpecialRewardVO UpdateSpecialReward(IPrimedayItemNodeVO primeDay)
        {
            for (int i = 0; i < primeDay.Rewards.Count; i++)
            {
                IRewardItemNodeVO reward = primeDay.Rewards[i];

                if (StaticDataService.IsBuilding(reward.XmlId))
                {
                    int buildingId = StaticDataService.GetBuildingLevel(reward.XmlId).BuildingId;

                    switch (buildingId)
                    {
                        //heavy helicopter
                        case 104004004:
                            return CreateHeavyHeliSpecialReward(reward);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A level-1 reward gets the plain text id. For higher levels the shown unit level is the
        /// unlock unit level of the previous building level plus 1: if that unlocked unit level is
        /// 4, {UNITLEVEL} becomes 5.
        /// </summary>
        private PrimeDaySpecialRewardVO CreateHeavyHeliSpecialReward(IRewardItemNodeVO reward)
        {
            var specialReward = new PrimeDaySpecialRewardVO();
            specialReward.RewardId = reward.XmlId;
            IBuildinglevelItemNodeVO heavyHeli = StaticDataService.GetBuildingLevel(reward.XmlId);

            if (heavyHeli.Level > 1)
            {
                //primeday always rewards the level before 
                heavyHeli = StaticDataService.GetPreviousBuildingLevel(reward.XmlId);

                //get unit level from island building level
                int tmpUnitLevel = StaticDataService.GetUnitLevel(heavyHeli.UnlockUnitLevelId).Level + 1;
                specialReward.RewardDescriptionId = "primeDay_h90UnitForFreeAtLevel_info";
                specialReward.RewardDescriptionReplacements.Add("{UNITLEVEL}", tmpUnitLevel);
            }
            else
            {
                specialReward.RewardDescriptionId = "primeDay_h90UnitForFree_info";
            }

            return specialReward;
        }

        /// <summary>
        /// Only these three country codes set a symbol; any other code leaves CurrencySymbol at its
        /// previous value.
        /// </summary>
        private void HardcodedSolutionToGetCurrencySymbol(string countryCode)
        {
            switch (countryCode)
            {
                case "PL":
                    PrimeDaysInfo.CurrencySymbol = "zł";
                    break;
                case "UK":
                    PrimeDaysInfo.CurrencySymbol = "£";
                    break;
                case "DE":
                    PrimeDaysInfo.CurrencySymbol = "€";
                    break;
            }
        }

        /// <summary>
        /// A new list is assigned on every call, so a list a caller took earlier is never modified.
        /// Rewards are converted by RewardService with RewardType.Default, in static-data order.
        /// </summary>
        private void UpdateRewards(IPrimedayItemNodeVO primeDay)
        {
            PrimeDaysInfo.Rewards = new List<RewardVO>();

            if (primeDay == null)
                return;

            for (int j = 0; j < primeDay.Rewards.Count; j++)
            {
                IRewardItemNodeVO reward = primeDay.Rewards[j];
                PrimeDaysInfo.Rewards.Add(RewardService.CreateReward(reward.XmlId, reward.Value, RewardType.Default));
            }
        }

        /// <summary>
        /// Writes the live countdown into the shared model before returning it.
        /// </summary>
        public IPrimeDaysModel GetPrimeDaysInfo()
        {
            PrimeDaysInfo.RemainingTime = GetTimeRemaining();

            return PrimeDaysInfo;
        }

        public int GetRewardsEarnedCount()
        {
            return PrimeDaysInfo.RewardsCount;
        }

        /// <summary>
        /// Integer division floors the number of purchases made. For example, BoughtHC 250 with
        /// HardCurrencyToBuy 100 counts 2, which is under a CountBuyable of 3, so the result is
        /// true; at 300 it counts 3 and the result is false.
        /// </summary>
        public bool TimesCanBuyValid()
        {
            return (PrimeDaysInfo.BoughtHC / PrimeDaysInfo.HardCurrencyToBuy) < PrimeDaysInfo.CountBuyable;
        }

        public void ResetKeyValuesFromModel()
        {
            PrimeDaysInfo.ResetKeyValues();
        }
    }
}
