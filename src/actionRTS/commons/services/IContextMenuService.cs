using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.commons.ui.view.mediators.vo;

namespace com.elroria.actionRTS.commons.services
{
    /// <summary>
    /// Context menu definitions from the balancing data: which buttons an item shows in which
    /// state, and the button VOs built from them.
    /// </summary>
    public interface IContextMenuService
    {
        void Init();

        /// <summary>The button definitions for the menu and state; null when there are none.</summary>
        List<IContextdefinitionstateItemNodeVO> GetContextMenuStateDefinitions(int xmlId, ContextDefinitionItemState state);

        IContextmenubuttonItemNodeVO GetContextMenuButtonById(int buttonId);

        IContextmenubuttonItemNodeVO GetContextMenuButtonByType(ContextMenuButtonType buttonType);

        ContextMenuButtonVO CreateContextMenuButtonVo(IContextdefinitionstateItemNodeVO ctxButtonStateDefn, IContextMenuItemModel itemModel);
    }
}
