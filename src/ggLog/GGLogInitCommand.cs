/*
 * Hands the injected external-log signal to GGLog, so that later log messages can be forwarded
 * through it.
 */
using com.elroria.externalLogging.signals;

namespace com.elroria.ggLog
{
    public class GGLogInitCommand : strange.extensions.command.impl.Command
    {
        #region Signals
        [Inject]
        public SendExtLogMessageSignal SendExtLogMessageSignal { get; set; }
        #endregion
        
        public override void Execute()
        {
            GGLog.SplunkConnect(SendExtLogMessageSignal);
        }                
    }
}
