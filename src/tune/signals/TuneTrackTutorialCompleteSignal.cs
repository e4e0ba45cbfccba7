/*
 * Strange signal with no payload, dispatched to listeners without data.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace com.elroria.tune.signals
{
	public class TuneTrackTutorialCompleteSignal : Signal{}
}
