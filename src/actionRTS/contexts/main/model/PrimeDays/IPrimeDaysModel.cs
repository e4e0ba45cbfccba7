/*
 * Declares read access to prime day state: remaining time, active set and day, hard currency offer
 * figures, rewards and network entity lists. SpecialRewardVO is its only settable member.
 */
using Assets.Source.com.elroria.actionRTS.commons.ui.vos;
using Gen.Com.Elroria.Rts.Entities.Base;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.PrimeDays {
    public interface IPrimeDaysModel {
        int RemainingTime { get; }
        int ActivePrimeDaySetId { get; }
        int ActivePrimeDay { get; }
        int BoughtHC { get; }
        string CurrencySymbol { get; }
        int HardCurrencyToBuy { get; }
        int RealCurrencyValue { get; }
        int MinLifeTimeValue { get; }
        int CountBuyable { get; }
        int ShownPercentBonus { get; }
        int HardCurrencyValue { get; }
        List<RewardVO> Rewards { get; }
        /// <summary>
        /// RewardsCount sits beside GetCountRewardEarned, which is a method, not a property.
        /// </summary>
        int RewardsCount { get; }
        /// <summary>
        /// These lists use the network types that IPrimeDaysService.UpdatePrimeDayRewards accepts.
        /// </summary>
        List<DataIBaseBuildingViewNetwork> Buildings { get; }
        List<DataIUnitEntityViewNetwork> Units { get; }
        List<DataEntityUpdateNetwork> Entities { get; }
        PrimeDaySpecialRewardVO SpecialRewardVO { get; set; }
        int GetCountRewardEarned();
    }
}
