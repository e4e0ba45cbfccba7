using com.elroria.actionRTS.teachings.enums;

namespace com.elroria.actionRTS.teachings.controller.commands
{
    /// <summary>
    /// Raises the QuestLogDialogPanel teaching event when the quest log checks for the first solo mission.
    /// </summary>
    public class DispatchFirstSoloMisionDialogCommand : DispatchTeachingGameEventCommand
    {
        public DispatchFirstSoloMisionDialogCommand() : base(TeachingGameEvent.QuestLogDialogPanel)
        {
        }
    }
}
