/*
 * Payload for the context menu open and update signals, holding the item model.
 */
using com.elroria.actionRTS.commons.model;

namespace com.elroria.actionRTS.contexts.main.view.signals.vo
{
    public class ContextMenuOpenUpdateVO
    {
        public IContextMenuItemModel ItemModel { get; set; }
    }
}
