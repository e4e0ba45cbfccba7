/*
 * Balancing node for a blocker: its type string, asset name and number of variations, its grid
 * footprint in columns and rows, a fixed height level and height, and whether it blocks shots.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IBlockerItemNodeVO : IItemNodeVO
    {
        String Type { get; set; }  

        String AssetName { get; set; }  

        Int32 FixedHeightLevel { get; set; }  

        Int32 Columns { get; set; }  

        Int32 Rows { get; set; }  

        Int32 Height { get; set; }  

        Boolean BlocksShots { get; set; }  

        Int32 Variations { get; set; }  
    }
}
