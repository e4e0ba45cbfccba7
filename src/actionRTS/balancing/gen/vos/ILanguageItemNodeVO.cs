/*
 * Balancing node holding a language's ISO code string, LanguageCodeISO.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface ILanguageItemNodeVO : IItemNodeVO
    {
        String LanguageCodeISO { get; set; }  
    }
}
