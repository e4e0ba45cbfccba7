/*
 * Payload-free signal; TuneTrackingMediator measures a Tune session on its first dispatch.
 */
using strange.extensions.signal.impl;

namespace com.elroria.tune.signals
{
	public class TuneMeasureSessionSignal : Signal {}
}
