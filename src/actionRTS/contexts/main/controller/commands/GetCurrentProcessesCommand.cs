/*
 * Answers a request for running processes by wrapping the process service's full list in a
 * CurrentProcessesVO and dispatching it on the confirm signal.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class GetCurrentProcessesCommand : Command
	{
        [Inject]
        public IProcessesService ProcessesService { get; set; }

        [Inject]
        public GetCurrentProcessesConfirmSignal GetCurrentProcessesConfirmSignal { get; set; }
        
        public GetCurrentProcessesCommand()
        {

        }

        public override void Execute()
        {
            // Processes is set directly to what GetAllProcesses returns, with no filtering.
            GetCurrentProcessesConfirmSignal.Dispatch(new CurrentProcessesVO()
            {
                Processes = ProcessesService.GetAllProcesses()
            });
        }
	}
}
