/*
 * Gathers the towers and the gate of the current layout. It opens the editor and storage panels,
 * then three world-layer panels fed from that gathered list, then the resources, floating numbers
 * and popover panels. A layout of null still opens every panel, with empty building and
 * construction lists. The construction progress panel only gets the items whose construction state
 * is not None.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.commons.ui.signals;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.defense.view.signals.ui;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.healthbars.view.mediators.vos;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.startup.commands
{
    /// <summary>
    /// Opens the defense editor's panels once the current layout is known: the editor and storage
    /// panels, then the world panels (markers, health bars, upgrade progress) filled from the
    /// items placed on the layout, then the shared HUD parts.
    /// </summary>
    public class InitDefenseUICommand : Command
    {
        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        [Inject]
        public OpenMainDefensePanelSignal OpenMainDefensePanelSignal { get; set; }

        [Inject]
        public OpenDefenseStoragePanelSignal OpenDefenseStoragePanelSignal { get; set; }

        [Inject]
        public OpenResourcesPanelSignal OpenResourcesPanelSignal { get; set; }

        public override void Execute()
        {
            // Every placed item that is a context menu model, shared by the marker panel and, as a
            // copy, by the health bar panel.
            List<IContextMenuItemModel> buildings = new List<IContextMenuItemModel>();
            ConstructionProgressPanelPropertiesVO constructionProperties = new ConstructionProgressPanelPropertiesVO();

            IMapModel layout = DefenseService.GetCurrentLayout();
            if (layout != null)
            {
                // The array of towers is copied into a list so the gate can be appended after it.
                List<IVisualComponent> placed = new List<IVisualComponent>(layout.GetVisualComponents(VisualComponentType.Tower));
                // The gate is added even when it is null. The `as` check in the loop then skips
                // it, like any other item that is not a context menu model.
                placed.Add(layout.GetDefenseGate());
                for (int i = 0; i < placed.Count; i++)
                {
                    IContextMenuItemModel item = placed[i] as IContextMenuItemModel;
                    if (item == null)
                    {
                        continue;
                    }

                    buildings.Add(item);
                    // Only items that are building or upgrading get a progress display. Items in
                    // state None show a marker and a health bar only.
                    if (item.ConstructionState != PlayerBaseConstructionState.None)
                    {
                        constructionProperties.ConstructionItems.Add(item);
                    }
                }
            }

            OpenMainDefensePanelSignal.Dispatch();
            OpenDefenseStoragePanelSignal.Dispatch();

            // With no own player the marker panel gets level 0.
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("BuildingMarkerPanel", "Default"), new BuildingMarkerPanelPropertiesVO
            {
                PlayerLevel = player != null ? player.GetCurrentLevel() : 0,
                Buildings = buildings
            }, PanelLayerType.World));
            // The health bar panel gets its own copy of the list, so changes to one panel's list
            // do not reach the other.
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("HealthBarPanel", "Default"), new HealthBarPanelPropertiesVO
            {
                Buildings = new List<IContextMenuItemModel>(buildings)
            }, PanelLayerType.World));
            // The construction properties object has been filled by the loop by this point, so the
            // dispatch must stay after it.
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("ConstructionProgressPanel", "Default"), constructionProperties, PanelLayerType.World));

            OpenResourcesPanelSignal.Dispatch(new ResourcePanelVO());
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("FloatingNumbersPanel", "Default"), PanelLayerType.Foreground));
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("PopoverPanel", "Default"), PanelLayerType.Foreground));
        }
    }
}
