/*
 * Balancing node for a booster: its grid footprint and height, the column and row of its range
 * booster, and an entrance angle.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface IBoosterItemNodeVO : IItemNodeVO
    {
        Int32 Columns { get; set; }  

        Int32 Rows { get; set; }  

        Int32 Height { get; set; }  

        Int32 RangeBoosterColumn { get; set; }  

        Int32 RangeBoosterRow { get; set; }  

        Int32 EntranceAngle { get; set; }  
    }
}
