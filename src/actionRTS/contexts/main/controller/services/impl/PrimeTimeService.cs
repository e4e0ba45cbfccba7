/*
 * Keeps the prime-time state in one PrimeTimeModel, plus a local countdown anchored at the last
 * update. UpdatePrimeTime stores the server values, restarts the countdown and clears
 * AlreadyDisplayedDialog. GetPrimeTimeInfo writes the live remaining seconds into the shared model
 * before returning it, so callers all hold the same changing object.
 */
using System;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.model.PrimeTime;
using com.elroria.actionRTS.dao;
using com.elroria.externalLogging.vos;
using com.elroria.ggLog;
using Opencoding.Console;
using UnityEngine;
using Gen.Com.Elroria.Rts.Entities.Base;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;

using LogType = UnityEngine.LogType;
using Random = UnityEngine.Random;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public class PrimeTimeService : IPrimeTimeService
    {
        private readonly PrimeTimeModel PrimeTimeInfo = new PrimeTimeModel();

        public bool AlreadyDisplayedDialog { get; set; }

        /// <summary>
        /// Both fields are set only in UpdatePrimeTime and start at 0, so the countdown reads 0
        /// before the first update.
        /// </summary>
        private float TimeWhenWasUpdated;
        private int RemainingTime;

        /// <summary>
        /// Subtracts the real time elapsed since the last update from the received seconds and
        /// clamps at 0. For example, 120 s received and read 30.6 s later gives 89.4, truncated to
        /// 89.
        /// </summary>
        public int GetTimeRemaining()
        {
            var timeNow = Time.realtimeSinceStartup;

            var actualTime = RemainingTime - (timeNow - TimeWhenWasUpdated);

            if (actualTime < 0)
                actualTime = 0;

            return (int)actualTime;
        }

        public bool IsPrivate()
        {
            return PrimeTimeInfo.IsPrivate;
        }

        /// <summary>
        /// Every call resets AlreadyDisplayedDialog, whether or not anything changed, unlike the
        /// prime-days service which resets it only on a new event id.
        /// </summary>
        public void UpdatePrimeTime(bool isPrivate, int bonusPremium, int remainingTime)
        {
            PrimeTimeInfo.IsPrivate = isPrivate;
            PrimeTimeInfo.RemainingTime = remainingTime;
            PrimeTimeInfo.BonusPremium = bonusPremium;

            TimeWhenWasUpdated = Time.realtimeSinceStartup;
            RemainingTime = remainingTime;
            AlreadyDisplayedDialog = false;
        }

        public IPrimeTimeModel GetPrimeTimeInfo()
        {
            PrimeTimeInfo.RemainingTime = GetTimeRemaining();

            return PrimeTimeInfo;
        }
    }
}
