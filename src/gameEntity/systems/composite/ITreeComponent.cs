/*
 * Contract for a node in a game entity tree: one parent, child entities that can be added and
 * removed, and buffs that cascade from a node to its children.
 */
using System.Collections.Generic;
using com.elroria.gameEntity.model.items.components;

namespace com.elroria.gameEntity.systems.composite
{
    public interface ITreeComponent
    {
        void SetParent(AGameEntity parentEntity);
        AGameEntity GetParent();
        void AddChildGameEntity(ITreeComponent entity);
        void RemoveChildGameEntity(ITreeComponent entity);
        List<Buff> GetCascadingBuffForItemId(int propertyId);
        List<AGameEntity> GetChildren();
        void CascadeBuffsToChildEntities();
    }
}
