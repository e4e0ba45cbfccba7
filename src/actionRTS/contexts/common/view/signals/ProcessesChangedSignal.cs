#region using
using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;
#endregion
namespace com.elroria.actionRTS.contexts.common.view.signals
{
    /// <summary>
    /// A signal that is use to indicate that the processes have changed.
    /// </summary>
    public class ProcessesChangedSignal : Signal
    {
    }
}
