using com.elroria.ggLog;
using strange.extensions.command.impl;
using TuneSDK;

namespace com.elroria.tune.controller.commands
{
    /// <summary>
    /// Reports a reached player level to the attribution SDK as the event "level_N".
    /// </summary>
    public class TuneTrackLevelCommand : Command
    {
        private const string LevelEventPrefix = "level_";

        [Inject]
        public int Level { get; set; }

        public override void Execute()
        {
            Tune.MeasureEvent(LevelEventPrefix + Level);
            GGLog.Log("Tune: level " + Level + " reached", LogMessageType.Tracking);
        }
    }
}
