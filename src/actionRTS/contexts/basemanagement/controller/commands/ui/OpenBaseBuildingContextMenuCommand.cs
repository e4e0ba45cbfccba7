/*
 * Opens the context menu for a base building: the model is looked up by the unique id in the
 * injected parameters and handed to the menu-open signal inside an update VO.
 */
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.contexts.basemanagement.view.signals.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.view.signals.vo;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.controller.commands.ui
{
    public class OpenBaseBuildingContextMenuCommand : Command
    {
        #region Injects

        [Inject] public OpenBaseBuildingContextMenuVO Params { get; set; }
        [Inject] public IPlayerBaseService PlayerBaseService { get; set; }
        [Inject] public ContextMenuOpenSignal ContextMenuOpenSignal { get; set; }

        #endregion

        #region Public

        public override void Execute()
        {
            IPlayerBaseBuildingModel buildingModel = PlayerBaseService.GetBuildingModel(Params.ModelUniqueId);
            // An id with no matching building model opens nothing.
            if (buildingModel != null)
                ContextMenuOpenSignal.Dispatch(new ContextMenuOpenUpdateVO { ItemModel = buildingModel });
        }

        #endregion
    }
}
