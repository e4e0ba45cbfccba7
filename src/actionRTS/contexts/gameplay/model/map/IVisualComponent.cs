/*
 * Contract for objects drawn on the grid: prefab name, size, position, two height values,
 * balancing id, a default rotation in degrees with a random-rotation flag, and a query for the
 * tile indexes the object covers.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.model.map
{
    public interface IVisualComponent : ICloneable, IBattleEntity
    {
        int Height { get; }
        int HeightLevel { get; }
        int BalancingId { get; }
        string PrefabName { get; }
        GridSize Size { get; }
        GridIndex Position { get; }
        List<GridIndex> GetUsedTileIndexes();
        // rotation in dregrees
        int DefaultRotation { get; }
        bool RandomRotation { get; }
    }
}
