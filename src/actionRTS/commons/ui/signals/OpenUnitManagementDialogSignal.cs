/*
 * Strange signal whose listeners receive one int argument on dispatch.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.commons.ui.signals
{
    public class OpenUnitManagementDialogSignal : Signal<int>
    {
    }
}
