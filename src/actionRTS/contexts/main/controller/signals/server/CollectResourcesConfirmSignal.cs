/*
 * StrangeIoC signal that delivers a CollectResourceConfirmVO alone, with no separate status
 * argument.
 */
using com.elroria.actionRTS.contexts.main.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class CollectResourcesConfirmSignal : Signal<CollectResourceConfirmVO>
    {
    }
}
