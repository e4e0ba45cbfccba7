/*
 * Balancing node for a level bracket: a type string, minimum and maximum player level ids, and
 * VisibleInHighscore held as an Int32, not a bool.
 */
using com.elroria.gameEntity.vos.balancing.items;
using System;

namespace com.elroria.actionRTS.balancing.gen.vos
{
    public interface ILevelbracketItemNodeVO : IItemNodeVO
    {
        String Type { get; set; }  

        Int32 MinPlayerLevelId { get; set; }  

        Int32 MaxPlayerLevelId { get; set; }  

        Int32 VisibleInHighscore { get; set; }  
    }
}
