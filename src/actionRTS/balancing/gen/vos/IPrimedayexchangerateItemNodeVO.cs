/*
 * Balancing node mapping a country code string to an Int32 exchange rate.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IPrimedayexchangerateItemNodeVO : IItemNodeVO
    {
        String CountryCode { get; set; }  

        Int32 ExchangeRate { get; set; }  
    }
}
