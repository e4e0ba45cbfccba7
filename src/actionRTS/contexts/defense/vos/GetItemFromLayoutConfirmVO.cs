/*
 * Result of picking an item from the current layout, holding a status, an error kind and the
 * selected visual component.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class GetItemFromLayoutConfirmVO
    {
        public enum ErrorType
        {
            None,
            InvalidItemId
        }

        public CommandStatusEnum Status;
        public ErrorType Error;
        public IVisualComponent SelectedItem;
    }
}
