/*
 * Payload-free StrangeIoC signal; listeners receive only the dispatch itself.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
	public class GoogleGameServiceSaveGameSignal : Signal
	{}
}
