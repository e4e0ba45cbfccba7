/*
 * Balancing node for one prime day, reached through a prime day set. It holds rewards, the
 * PrimeDayId, minimum and maximum pairs for player level, lifetime value and 90-day value, hard
 * currency to buy with, the real and hard currency values, a buyable count and a shown bonus
 * percent.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IPrimedayItemNodeVO : IItemNodeVO
    {
        List<IRewardItemNodeVO> Rewards { get; }  

        Int32 PrimeDayId { get; set; }  

        Int32 MinPlayerLevelId { get; set; }  

        Int32 MaxPlayerLevelId { get; set; }  

        Int32 MinLifeTimeValue { get; set; }  

        Int32 MaxLifeTimeValue { get; set; }  

        Int32 Min90DayValue { get; set; }  

        Int32 Max90DayValue { get; set; }  

        Int32 HardCurrencyToBuy { get; set; }  

        Int32 RealCurrencyValue { get; set; }  

        Int32 HardCurrencyValue { get; set; }  

        Int32 CountBuyable { get; set; }  

        Int32 ShownPercentBonus { get; set; }  
    }
}
