/*
 * Re-sends an open context menu for one item, looked up by its unique id in the current layout
 * through the defense service. An id that is missing from the layout, or that belongs to a
 * non-menu item, sends nothing.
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
    /// Refreshes an open context menu after the item changed (upgrade started or finished).
    /// </summary>
    public class UpdateDefenseItemContextMenuCommand : Command
    {
        [Inject]
        public UpdateDefenseItemContextMenuVO Params { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public ContextMenuUpdateSignal ContextMenuUpdateSignal { get; set; }

        public override void Execute()
        {
            // The `as` cast turns both a failed lookup and an item of the wrong kind into null,
            // and the check below covers both.
            IContextMenuItemModel item = DefenseService.GetItemFromCurrentLayout(Params.ModelUniqueId) as IContextMenuItemModel;
            if (item != null)
            {
                ContextMenuUpdateSignal.Dispatch(new ContextMenuOpenUpdateVO { ItemModel = item });
            }
        }
    }
}
