/*
 * Declares a StrangeIoC signal type whose listeners receive a single bool.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.controller.signals
{
    public class CheckResourceConfirmSignal : Signal<bool>
    {
    }
}
