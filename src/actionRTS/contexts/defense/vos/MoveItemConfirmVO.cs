/*
 * Result of moving a layout item: a status, one of four error kinds, the list of visual components
 * the move changed, and the resulting map model.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class MoveItemConfirmVO
    {
        public enum ErrorType
        {
            None,
            InvalidItemId,
            InvalidPlaceId,
            CannotSwap
        }

        public CommandStatusEnum Status;
        public ErrorType Error;
        public List<IVisualComponent> ChangedItems;
        public IMapModel MapModel;
    }
}
