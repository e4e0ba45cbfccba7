/*
 * Reads the storage items from the defense service into a properties value and, through
 * OpenPanelSignal, asks for the screen identified by "DefenseStoragePanel" and "Default" to open
 * with them on the HUD layer.
 */
using com.elroria.actionRTS.contexts.defense.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.ui
{
    /// <summary>
    /// Opens the storage bar with the storage entries of the layout being edited.
    /// </summary>
    public class OpenDefenseStoragePanelCommand : Command
    {
        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        public override void Execute()
        {
            DefenseStoragePanelPropertiesVO properties = new DefenseStoragePanelPropertiesVO
            {
                Items = DefenseService.GetDefenseStorageItems()
            };
            // Uses the HUD layer, the same one the main defense panel command uses.
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("DefenseStoragePanel", "Default"), properties, PanelLayerType.HUD));
        }
    }
}
