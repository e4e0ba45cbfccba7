/*
 * Looks up the base building model for the unique id in the injected parameters and, if a model
 * exists, passes it to the context menu through the update signal. An unknown id does nothing.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.view.signals.vo;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.controller.commands.ui
{
    public class UpdateBaseBuildingContextMenuCommand : Command
    {
        [Inject]
        public UpdateBaseBuildingContextMenuVO Params { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public ContextMenuUpdateSignal ContextMenuUpdateSignal { get; set; }

        public override void Execute()
        {
            var model = PlayerBaseService.GetBuildingModel(Params.ModelUniqueId);
            if (model != null)
            {
                ContextMenuUpdateSignal.Dispatch(new ContextMenuOpenUpdateVO { ItemModel = model });
            }
        }
    }
}
