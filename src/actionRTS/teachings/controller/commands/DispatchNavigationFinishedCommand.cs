using com.elroria.actionRTS.teachings.enums;

namespace com.elroria.actionRTS.teachings.controller.commands
{
    /// <summary>
    /// Raises the NavigationFinished teaching event when the navigation queue has run empty.
    /// </summary>
    public class DispatchNavigationFinishedCommand : DispatchTeachingGameEventCommand
    {
        public DispatchNavigationFinishedCommand() : base(TeachingGameEvent.NavigationFinished)
        {
        }
    }
}
