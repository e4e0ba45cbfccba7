/*
 * Argument-free signal asking for the stage dialog's unit info to be refreshed.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.sagamap.view.signals
{
    public class UpdateUnitInfoForDialogSignal : Signal
    {
    }
}
