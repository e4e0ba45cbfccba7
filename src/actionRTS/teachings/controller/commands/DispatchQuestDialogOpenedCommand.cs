using com.elroria.actionRTS.teachings.enums;

namespace com.elroria.actionRTS.teachings.controller.commands
{
    /// <summary>
    /// Raises the QuestDialogOpened teaching event when the quest dialog has opened.
    /// </summary>
    public class DispatchQuestDialogOpenedCommand : DispatchTeachingGameEventCommand
    {
        public DispatchQuestDialogOpenedCommand() : base(TeachingGameEvent.QuestDialogOpened)
        {
        }
    }
}
