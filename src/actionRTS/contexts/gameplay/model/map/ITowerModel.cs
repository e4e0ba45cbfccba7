/*
 * Tower contract that combines destructible, visual and enemy weapon traits and adds a level, a
 * settable list of tiles in range and a list of the tile indexes it uses.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.gameplay.model.map
{
    public interface ITowerModel : ICloneable, IBattleEntity, IDestructible, IVisualComponent, IEnemyWeapon
    {
        int Level { get; }
        List<GridIndex> TilesInRange { get; set; }
        List<GridIndex> UsedTileIndexes { get; }
    }
}
