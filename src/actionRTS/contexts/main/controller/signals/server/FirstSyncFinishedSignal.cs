/*
 * Payload-free StrangeIoC signal; listeners get no arguments on dispatch.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals.server
{
    public class FirstSyncFinishedSignal : Signal
    {
    }
}
