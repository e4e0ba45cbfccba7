/*
 * Strange signal type whose listeners receive an OpenConfirmationDialogVO payload.
 */
using com.elroria.actionRTS.commons.ui.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class OpenConfirmationDialogSignal : Signal<OpenConfirmationDialogVO>
    {
    }
}
