using com.elroria.actionRTS.teachings.enums;

namespace com.elroria.actionRTS.teachings.controller.commands
{
    /// <summary>
    /// Raises the FirstSoloMissionPanel teaching event when the saga map stage dialog checks for the first solo mission.
    /// </summary>
    public class DispatchFirstSoloMissionCommand : DispatchTeachingGameEventCommand
    {
        public DispatchFirstSoloMissionCommand() : base(TeachingGameEvent.FirstSoloMissionPanel)
        {
        }
    }
}
