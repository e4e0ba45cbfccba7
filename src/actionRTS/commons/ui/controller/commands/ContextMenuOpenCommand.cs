/*
 * Turns a context-menu request into an opened HUD panel. The item model from the injected payload
 * supplies its current state and a definition id. The context menu service returns the state
 * definitions for that pair, and each definition becomes one button value object. The item and its
 * buttons travel in a ContextMenuPropertiesVO that OpenPanelSignal carries to the ContextMenuPanel
 * screen with the "Default" variant.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.constants;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.view.mediators.vo;
using com.elroria.actionRTS.contexts.main.view.signals.vo;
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
    public class ContextMenuOpenCommand : Command
    {
        #region Implementation of Command

        
        /// <summary>
        /// Filled from the dispatch of ContextMenuOpenSignal, which UICommonConfig binds to this
        /// command.
        /// </summary>
        [Inject]
        public ContextMenuOpenUpdateVO ContextMenuParamsVo { get; set; }

        [Inject]
        public IContextMenuService ContextMenuService { get; set; }

        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        public override void Execute()
        {
            //contextMenuParamsVo is already null safe
            IContextMenuItemModel itemModel = this.ContextMenuParamsVo.ItemModel;
            // With no item there is nothing to build, so the command returns and no panel opens.
            if (itemModel == null)
                return;

            //get the ContextItemType
            var curState = itemModel.ContextItemState;
            var states = this.ContextMenuService.GetContextMenuStateDefinitions(itemModel.ContextMenuDefinitionXmlId, curState);

            //praepare panelProperties
            ContextMenuPropertiesVO pVO = new ContextMenuPropertiesVO() 
                {
                    ItemModel = itemModel,
                    ContextMenuButtons = new List<ContextMenuButtonVO>()
                };
            
            // A null state list still opens the panel, only with an empty button list. Buttons are
            // added in the order the service returned the states.
            if (null != states)
            {
                //add the state buttons
                for (int i = 0; i < states.Count; i++)
                {
                    pVO.ContextMenuButtons.Add( this.ContextMenuService.CreateContextMenuButtonVo(states[i], itemModel) );
                }
                
            }
            
            this.OpenPanelSignal.Dispatch( new OpenPanelVO( new ScreenIdentifier( PanelConstants.ContextMenuPanel, "Default"), pVO, PanelLayerType.HUD, null)  );

        }
        #endregion
    }
}
