/*
 * Exposes the alliance member limit: it is read from the entity's values when its inventory holds
 * item 101007003, and is 0 otherwise.
 */
using com.elroria.gameEntity;
using com.elroria.gameEntity.model;

namespace com.elroria.actionRTS.entities
{
    public class AllianceEntity : AGameEntity
    {
        public AllianceEntity(IGameEntityToken gameEntityToken) : base(gameEntityToken)
        {
        }

        public int MaxNumberOfMembers
        {
            get { return Inventory.HasItem(101007003) ? GetIntValue(101007003) : 0; }
        }

    }
}
