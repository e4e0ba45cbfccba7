using com.elroria.ggLog;
using strange.extensions.command.impl;
using TuneSDK;

namespace com.elroria.tune.controller.commands
{
    /// <summary>
    /// Reports the end of the tutorial to the attribution SDK.
    /// </summary>
    public class TuneTrackTutorialCompleteCommand : Command
    {
        private const string TutorialCompleteEvent = "tutorial_complete";

        public override void Execute()
        {
            Tune.MeasureEvent(TutorialCompleteEvent);
            GGLog.Log("Tune: tutorial complete", LogMessageType.Tracking);
        }
    }
}
