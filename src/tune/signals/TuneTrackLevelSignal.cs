/*
 * Strange signal that hands one integer value to each listener.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace com.elroria.tune.signals
{
	public class TuneTrackLevelSignal : Signal<int> {}
}
