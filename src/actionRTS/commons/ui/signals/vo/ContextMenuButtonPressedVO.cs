/*
 * Plain data holder pairing a context menu item model with the ContextMenuButtonVO of the pressed
 * button.
 */
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.commons.ui.view.mediators.vo;

namespace com.elroria.actionRTS.commons.ui.signals.vo
{
    public class ContextMenuButtonPressedVO
    {
        public IContextMenuItemModel ItemModel { get; set; }

        public ContextMenuButtonVO ContextMenuButtonVo { get; set; }
    }
}
