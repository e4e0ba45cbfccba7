/*
 * Opens the current processes panel on the HUD layer, filled with every process the service
 * returns; unlike the dialog command, it uses the panel signal and has no dialog priority.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class OpenCurrentProcessesPanelCommand : Command
    {
        public OpenCurrentProcessesPanelCommand() : base()
        { }

        [Inject]
        public IProcessesService ProcessesService { get; set; }

        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        public override void Execute()
        {
            CurrentProcessesPanelPropertiesVO properties = GetProperties();

            OpenPanelSignal.Dispatch(
                new OpenPanelVO(
                    new ScreenIdentifier(
                        "CurrentProcessesPanel",
                        "Default"
                    ),
                    properties,
                    PanelLayerType.HUD
                )
            );
        }

        /// <summary>
        /// Each call builds a new properties object, so the panel gets the process list as it
        /// stands when the command executes.
        /// </summary>
        protected CurrentProcessesPanelPropertiesVO GetProperties()
        {
            CurrentProcessesPanelPropertiesVO properties = new CurrentProcessesPanelPropertiesVO()
            {
                Processes = ProcessesService.GetAllProcesses()
            };
            return properties;
        }
    }
}
