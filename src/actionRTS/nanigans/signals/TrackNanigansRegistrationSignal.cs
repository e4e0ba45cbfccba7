/*
 * Parameterless signal, bound as a singleton and to TrackNanigansRegistrationCommand.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.nanigans.signals
{
    public class TrackNanigansRegistrationSignal : Signal
    {
    }
}
