/*
 * Parameterless StrangeIoC signal that CheckPrivateOfferChestCommand dispatches when the chest
 * dialog may show.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.privateoffers.signals
{
    public class PrivateOfferChestEventSignal : Signal { }
}
