/*
 * Balancing node for a context menu button: its type string, position, asset name and whether the
 * menu stays open.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IContextmenubuttonItemNodeVO : IItemNodeVO
    {
        String Type { get; set; }  

        Int32 Position { get; set; }  

        String AssetName { get; set; }  

        Boolean KeepOpen { get; set; }  
    }
}
