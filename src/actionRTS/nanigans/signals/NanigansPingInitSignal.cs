/*
 * Parameterless StrangeIoC signal that NanigansConfig binds to NanigansPINGInitCommand.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.nanigans.signals
{
    public class NanigansPINGInitSignal : Signal
    {
    }
}
