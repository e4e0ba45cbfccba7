/*
 * Result of rotating a layout item: a status, the updated item and the resulting map model.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class RotateItemConfirmVO
    {
        public CommandStatusEnum Status;
        public IVisualComponent UpdatedItem;
        public IMapModel MapModel;
    }
}
