/*
 * Opens the panels of the base management screen at startup and fills the world-layer panels with
 * data taken from the player's base slots and from the own player entity. Execute walks every slot
 * once and sorts each building into up to three collections: marker buildings, construction items
 * and resource slots. It then dispatches open signals for the world, HUD and foreground panels.
 * The collect-resource properties are built first by the helper, which reads a static data
 * property and the player's fuel and steel figures. Both Execute and the helper fall back to
 * defaults when no own player is found.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.model.playerBase.impl;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.startup.commands
{
    public class InitBaseManagementUICommand : Command
    {
        [Inject]
        public PlayerBaseModel PlayerBaseModel { get; set; }

        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        [Inject]
        public OpenEventIconPanelSignal OpenEventIconPanelSignal { get; set; }

        [Inject]
        public OpenResourcesPanelSignal OpenResourcesPanelSignal { get; set; }

        [Inject]
        public OpenMainMenuPanelSignal OpenMainMenuPanelSignal { get; set; }

        [Inject]
        public OpenCurrentProcessesPanelSignal OpenCurrentProcessesPanelSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        public override void Execute()
        {
            // Built before the loop so the loop can append resource slots to its ResourceSlots
            // list.
            var collectResourcePropertiesVo = CreateCollectResourcePanelPropertyVo();
            var constructionProgressProperties = new ConstructionProgressPanelPropertiesVO();
            List<int> slotIDs = PlayerBaseModel.GetSlotsIDs();
            
            var buildings = new List<IContextMenuItemModel>();

            // Only slots that hold a building contribute. One building can land in all three
            // collections, for example a resource producer under construction on a
            // ResourceProduction slot. With no slots, every collection stays empty, but the panels
            // still open.
            for (int i = 0; i < slotIDs.Count; i++)
            {
                IPlayerBaseSlotModel slot = PlayerBaseModel.GetSlot(slotIDs[i]);
                if (slot.Building != null)
                {
                    buildings.Add(slot.Building as IContextMenuItemModel);
                    if (slot.Building.Construction != null)
                    {
                        constructionProgressProperties.ConstructionItems.Add(slot.Building as IContextMenuItemModel);
                    }
                    // Both checks are required: the slot must be of the ResourceProduction type,
                    // and its building must report itself as a resource producer.
                    if (slot.Type == SlotType.ResourceProduction && slot.Building.IsResourceProducer)
                    {
                        collectResourcePropertiesVo.ResourceSlots.Add(slot);
                    }
                }
            }
            
            // The world-layer panels receive the property objects filled above. The HUD and
            // foreground panels are opened without properties.
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("ConstructionProgressPanel", "Default"), constructionProgressProperties, PanelLayerType.World));
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("CollectResourcePanel", "Default"), collectResourcePropertiesVo, PanelLayerType.World));
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("BaseManagementHudPanel", "Default"), PanelLayerType.HUD));
            OpenResourcesPanelSignal.Dispatch(new ResourcePanelVO());
            OpenCurrentProcessesPanelSignal.Dispatch();
            OpenMainMenuPanelSignal.Dispatch();
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("FloatingNumbersPanel", "Default"), PanelLayerType.Foreground));
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("PopoverPanel" , "Default") , PanelLayerType.Foreground));
            
            // The own player is looked up again here, separately from the helper. When it is null,
            // the marker panel gets player level 0.
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            var buildingMarkerPanelPropertiesVo = new BuildingMarkerPanelPropertiesVO
            {
                PlayerLevel = player != null ? player.GetCurrentLevel() : 0,
                Buildings = buildings
            };

            // Buildings holds the same building objects collected in the loop, one per occupied
            // slot, in slot-ID order.
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("BuildingMarkerPanel" , "Default") , buildingMarkerPanelPropertiesVo, PanelLayerType.World));
            
            OpenEventIconPanelSignal.Dispatch(new EventIconPanelVO());
        }

        private CollectResourcePropertiesVO CreateCollectResourcePanelPropertyVo()
        {
            var collectResourcePanelPropertiesVO = new CollectResourcePropertiesVO();
            // The threshold comes from the static data property with this fixed ID. The result of
            // GetPropertyVo is used directly, with no null check.
            collectResourcePanelPropertiesVO.ResourceThreshold = StaticDataService.GetPropertyVo(101006006).DefaultValue;

            PlayerEntity player = GameEntityService.GetOwnPlayer();
            // Without an own player, the fuel, steel and capacity fields keep the default values
            // the new properties object was created with.
            if (player != null)
            {
                collectResourcePanelPropertiesVO.PlayerFuelAmount = player.GetFuel();
                collectResourcePanelPropertiesVO.PlayerSteelAmount = player.GetSteel();
                collectResourcePanelPropertiesVO.BaseFuelStorageCapacity = player.GetFuelStorageCapacity();
                collectResourcePanelPropertiesVO.BaseSteelStorageCapacity = player.GetSteelStorageCapicity();
            }
            return collectResourcePanelPropertiesVO;
        }
    }
}
