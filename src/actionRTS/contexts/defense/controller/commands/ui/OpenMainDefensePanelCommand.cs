/*
 * Reads the current defense requirements from the defense service into a properties value and,
 * through OpenPanelSignal, asks for the screen identified by "MainDefensePanel" and "Default" to
 * open with them on the HUD layer.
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
    /// Opens the defense editor's main panel (exit, save, store all, ranges) with the current
    /// placement requirements.
    /// </summary>
    public class OpenMainDefensePanelCommand : Command
    {
        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        public override void Execute()
        {
            MainDefensePanelPropertiesVO properties = new MainDefensePanelPropertiesVO
            {
                Requirements = DefenseService.GetDefenseRequirements()
            };
            // Uses the HUD layer like the storage panel command, so both defense panels open on
            // that layer.
            OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier("MainDefensePanel", "Default"), properties, PanelLayerType.HUD));
        }
    }
}
