/*
 * Balancing node for a decoration: its asset name and number of variations, a random rotation
 * flag, and its grid footprint and height.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IDecorationItemNodeVO : IItemNodeVO
    {
        String AssetName { get; set; }  

        Boolean RandomRotation { get; set; }  

        Int32 Columns { get; set; }  

        Int32 Rows { get; set; }  

        Int32 Height { get; set; }  

        Int32 Variations { get; set; }  
    }
}
