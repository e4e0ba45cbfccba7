using com.elroria.actionRTS.contexts.defense.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.signals
{
    /// <summary>
    /// Reports an automatic layout failure to the external log.
    /// </summary>
    public class LogAutoLayoutErrorSignal : Signal<PerformAutoLayoutConfirmVO.ErrorType>
    {
    }
}
