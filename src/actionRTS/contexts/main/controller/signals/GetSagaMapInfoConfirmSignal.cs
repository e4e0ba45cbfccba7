/*
 * StrangeIoC signal passing a single saga map info value object to listeners.
 */
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class GetSagaMapInfoConfirmSignal : Signal<SagaMapInfoVO>
    {}
}
