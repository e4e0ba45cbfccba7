/*
 * StrangeIoC signal that dispatches one DialogTrackingVO to its listeners.
 */
using com.elroria.actionRTS.contexts.main.utils.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.tracking.signals
{
    public class TrackDialogSignal : Signal<DialogTrackingVO>
    {
    }
}
