/*
 * Request to move a layout item, naming both the item and the target place by server keys.
 */
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class MoveItemVO
    {
        public ServerEntityKey ItemToMove;
        public ServerEntityKey PlaceToMove;
    }
}
