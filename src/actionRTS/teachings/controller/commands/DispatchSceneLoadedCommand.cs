using com.elroria.actionRTS.teachings.enums;

namespace com.elroria.actionRTS.teachings.controller.commands
{
    /// <summary>
    /// Raises the SceneLoaded teaching event after each scene load.
    /// </summary>
    public class DispatchSceneLoadedCommand : DispatchTeachingGameEventCommand
    {
        public DispatchSceneLoadedCommand() : base(TeachingGameEvent.SceneLoaded)
        {
        }
    }
}
