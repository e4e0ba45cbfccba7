using com.elroria.actionRTS.teachings.enums;

namespace com.elroria.actionRTS.teachings.controller.commands
{
    /// <summary>
    /// Raises the DialogOpened teaching event whenever a dialog has opened.
    /// </summary>
    public class DispatchDialogOpenedCommand : DispatchTeachingGameEventCommand
    {
        public DispatchDialogOpenedCommand() : base(TeachingGameEvent.DialogOpened)
        {
        }
    }
}
