using System.Collections.Generic;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.view.mediators.vo
{
    /// <summary>The item a context menu is open for and the buttons it shows.</summary>
    public class ContextMenuPropertiesVO : IScreenPropertiesVO
    {
        public IContextMenuItemModel ItemModel { get; set; }

        public List<ContextMenuButtonVO> ContextMenuButtons { get; set; }
    }
}
