/*
 * Declares OpenPrivateOfferChestDialogSignal, a parameterless StrangeIoC signal for the chest
 * dialog.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.privateoffers.signals
{
    public class OpenPrivateOfferChestDialogSignal : Signal { }
}
