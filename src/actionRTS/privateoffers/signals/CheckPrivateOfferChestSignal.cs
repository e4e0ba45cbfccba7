/*
 * Declares CheckPrivateOfferChestSignal, a parameterless StrangeIoC signal for private offer
 * chests.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.privateoffers.signals
{
    public class CheckPrivateOfferChestSignal : Signal { }
}
