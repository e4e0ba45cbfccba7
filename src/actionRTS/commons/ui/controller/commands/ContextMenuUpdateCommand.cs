/*
 * Rebuilds the context menu content for an item using the same steps as the open command. It reads
 * the item's state and definition id, fetches the matching state definitions, and turns each one
 * into a button value object. The only difference is the final dispatch, which goes out on
 * UpdatePanelContentSignal instead of OpenPanelSignal. The same ContextMenuPropertiesVO shape
 * carries the item and its buttons.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.constants;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.view.mediators.vo;
using com.elroria.actionRTS.contexts.main.view.signals.vo;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.commons.services;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.ui;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class ContextMenuUpdateCommand : Command
    {
        #region Implementation of Command

        /// <summary>
        /// Filled from the dispatch of ContextMenuUpdateSignal, the same payload type the open
        /// command receives.
        /// </summary>
        [Inject]
        public ContextMenuOpenUpdateVO ContextMenuParamsVo { get; set; }

        [Inject]
        public IPanelService PanelService { get; set; }

        [Inject]
        public IContextMenuService ContextMenuService { get; set; }

        [Inject]
        public UpdatePanelContentSignal UpdatePanelContentSignal { get; set; }

        public override void Execute()
        {
            //contextMenuParamsVo is already null safe
            IContextMenuItemModel itemModel = this.ContextMenuParamsVo.ItemModel;
            if (itemModel == null)
                return;

            // The state is read when the command executes, so the buttons reflect whatever state
            // the item holds at the moment the update signal fires.
            ContextDefinitionItemState curState = itemModel.ContextItemState;
            List<IContextdefinitionstateItemNodeVO> states = this.ContextMenuService.GetContextMenuStateDefinitions(itemModel.ContextMenuDefinitionXmlId, curState);

            //prepare panelProperties
            ContextMenuPropertiesVO pVO = new ContextMenuPropertiesVO()
            {
                ItemModel = itemModel,
                ContextMenuButtons = new List<ContextMenuButtonVO>()
            };

            // When the service returns null the update still goes out, carrying an empty button
            // list.
            if (null != states)
            {
                //add the state buttons
                for (int i = 0; i < states.Count; i++)
                {
                    pVO.ContextMenuButtons.Add(this.ContextMenuService.CreateContextMenuButtonVo(states[i], itemModel));
                }
                
            }

            // Uses the same ContextMenuPanel key, "Default" variant and HUD layer as the open
            // command, so both commands address the same screen identifier.
            this.UpdatePanelContentSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(PanelConstants.ContextMenuPanel, "Default"), pVO, PanelLayerType.HUD, null));
        }
        #endregion
    }
}
