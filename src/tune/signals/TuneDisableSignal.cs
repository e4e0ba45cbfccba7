/*
 * Payload-free signal; TuneTrackingMediator destroys its Tune game object on dispatch.
 */
using strange.extensions.signal.impl;

namespace com.elroria.tune.signals {
	public class TuneDisableSignal : Signal {}
}
