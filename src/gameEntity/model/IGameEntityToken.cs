/*
 * Identifies a game entity by entity, element and type IDs, and makes tokens comparable for
 * sorting.
 */
using System;
namespace com.elroria.gameEntity.model
{
    public interface IGameEntityToken : IComparable<IGameEntityToken>
    {
        int EntityId { get; }
        int ElementId { get; }
        int Type { get; }
    }
}
