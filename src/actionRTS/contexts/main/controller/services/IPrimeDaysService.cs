/*
 * Declares the prime days contract: network updates set the active prime day set, day, reward
 * count and entity data, and the resulting model is read back through GetPrimeDaysInfo.
 */
using Gen.Com.Elroria.Rts.Entities.Base;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.actionRTS.contexts.main.model.PrimeDays;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IPrimeDaysService {
        int GetTimeRemaining();
        int GetRewardsEarnedCount();
        /// <summary>
        /// The three lists use generated network types, the same ones IPrimeDaysModel exposes.
        /// </summary>
        void UpdatePrimeDayRewards(int activePrimeDaySetId, int activePrimeDay, int rewardsCount, List<DataIBaseBuildingViewNetwork> buildings,
                                    List<DataIUnitEntityViewNetwork> units, List<DataEntityUpdateNetwork> entities);

        void UpdatePrimeDays(int remainingSeconds, int activePrimeDaySetId, int activePrimeDay, int boughtHC, int eventId);
        IPrimeDaysModel GetPrimeDaysInfo();
        bool TimesCanBuyValid();
        void ResetKeyValuesFromModel();
        bool AlreadyDisplayedDialog { get; set; }
        int EventId { get; set; }
    }
}
