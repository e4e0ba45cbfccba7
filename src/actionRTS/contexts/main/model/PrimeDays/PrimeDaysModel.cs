using System.Collections.Generic;
using Assets.Source.com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using Gen.Com.Elroria.Rts.Entities.Base;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;

namespace com.elroria.actionRTS.contexts.main.model.PrimeDays
{
    /// <summary>
    /// The current prime day offer (price, how often it can be bought, what it gives) and the
    /// rewards the server granted for it and that still wait to be handed out.
    /// </summary>
    public class PrimeDaysModel : IPrimeDaysModel
    {
        public PrimeDaysModel()
        {
            Rewards = new List<RewardVO>();
            Buildings = new List<DataIBaseBuildingViewNetwork>();
            Units = new List<DataIUnitEntityViewNetwork>();
            Entities = new List<DataEntityUpdateNetwork>();
        }

        public int RemainingTime { get; set; }

        public int ActivePrimeDaySetId { get; set; }

        public int ActivePrimeDay { get; set; }

        public int BoughtHC { get; set; }

        public string CurrencySymbol { get; set; }

        public int HardCurrencyToBuy { get; set; }

        public int RealCurrencyValue { get; set; }

        public int MinLifeTimeValue { get; set; }

        public int CountBuyable { get; set; }

        public int ShownPercentBonus { get; set; }

        public int HardCurrencyValue { get; set; }

        public List<RewardVO> Rewards { get; set; }

        /// <summary>
        /// Rewards granted by the server and not handed out yet.
        /// </summary>
        public int RewardsCount { get; set; }

        public List<DataIBaseBuildingViewNetwork> Buildings { get; set; }

        public List<DataIUnitEntityViewNetwork> Units { get; set; }

        public List<DataEntityUpdateNetwork> Entities { get; set; }

        public PrimeDaySpecialRewardVO SpecialRewardVO { get; set; }

        /// <summary>
        /// How many times the offer has been earned by the hard currency bought so far: one per
        /// full HardCurrencyToBuy, at most CountBuyable. 0 while the price is unknown.
        /// </summary>
        public int GetCountRewardEarned()
        {
            if (HardCurrencyToBuy <= 0)
            {
                return 0;
            }

            int earned = BoughtHC / HardCurrencyToBuy;
            return CountBuyable > 0 && earned > CountBuyable ? CountBuyable : earned;
        }

        /// <summary>
        /// Forgets the granted rewards once they are handed out, so they are not given twice.
        /// </summary>
        public void ResetKeyValues()
        {
            RewardsCount = 0;
            Buildings = new List<DataIBaseBuildingViewNetwork>();
            Units = new List<DataIUnitEntityViewNetwork>();
            Entities = new List<DataEntityUpdateNetwork>();
        }
    }
}
