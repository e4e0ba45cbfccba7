/*
 * Only re-dispatches ProcessesChangedSignal without arguments or checks, so each run of this
 * command notifies every listener of that signal.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    using com.elroria.actionRTS.contexts.common.view.signals;
    using strange.extensions.command.impl;

    public class CheckChangedProcessesCommand : Command
    {
        [Inject]
        public ProcessesChangedSignal ProcessesChangedSignal { get; set; }

        public override void Execute()
        {
            this.ProcessesChangedSignal.Dispatch();
        }
    }
}
