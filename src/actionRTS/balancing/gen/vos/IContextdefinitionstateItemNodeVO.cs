/*
 * Balancing node pairing a state string with a button id and an asset name, and listed by context
 * menu definitions.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IContextdefinitionstateItemNodeVO : IItemNodeVO
    {
        String State { get; set; }  

        Int32 ButtonId { get; set; }  

        String AssetName { get; set; }  
    }
}
