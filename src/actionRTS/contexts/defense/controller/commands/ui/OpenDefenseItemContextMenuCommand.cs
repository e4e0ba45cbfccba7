/*
 * Looks up the item with the given unique id in the current defense layout and, if it is a context
 * menu item, dispatches ContextMenuOpenSignal with it. When nothing is found, or what is found is
 * not a context menu item, the command ends without a signal.
 */
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.contexts.defense.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.view.signals.vo;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.ui
{
    /// <summary>
    /// Opens the context menu of a placed defense item; ids of items no longer on the layout are
    /// ignored.
    /// </summary>
    public class OpenDefenseItemContextMenuCommand : Command
    {
        [Inject]
        public OpenDefenseItemContextMenuVO Params { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public ContextMenuOpenSignal ContextMenuOpenSignal { get; set; }

        public override void Execute()
        {
            // The as-cast turns both a missing item and one that is not a context menu item into
            // null.
            IContextMenuItemModel item = DefenseService.GetItemFromCurrentLayout(Params.ModelUniqueId) as IContextMenuItemModel;
            if (item != null)
            {
                ContextMenuOpenSignal.Dispatch(new ContextMenuOpenUpdateVO { ItemModel = item });
            }
        }
    }
}
