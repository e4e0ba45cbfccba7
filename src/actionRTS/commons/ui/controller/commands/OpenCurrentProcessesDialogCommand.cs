/*
 * Opens the current processes dialog in the foreground with the full process list taken from the
 * processes service when the command executes.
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
    public class OpenCurrentProcessesDialogCommand : Command
    {
        public OpenCurrentProcessesDialogCommand()
        { }

        [Inject]
        public IProcessesService ProcessesService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        public override void Execute()
        {
            CurrentProcessesDialogPropertiesVO properties = GetProperties();

            OpenDialogSignal.Dispatch(
                new OpenDialogVO(
                    new ScreenIdentifier(
                        "CurrentProcessesDialog",
                        "Default"),
                    properties
                ),
                DialogPriority.ForceForeground
            );
        }

        /// <summary>
        /// Protected, so derived commands can call it too; it puts the service's list into a new
        /// properties object without filtering or sorting it, and a new object is built on every
        /// call.
        /// </summary>
        protected CurrentProcessesDialogPropertiesVO GetProperties()
        {
            CurrentProcessesDialogPropertiesVO properties = new CurrentProcessesDialogPropertiesVO()
            {
                Processes = ProcessesService.GetAllProcesses()
            };
            return properties;
        }
    }
}
