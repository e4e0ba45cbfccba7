/*
 * Declares a Strange signal type that carries a single bool value.
 */
namespace com.elroria.Tracking.signals
{
	using strange.extensions.signal.impl;

	public class TrackViewChangeSignal : Signal<bool>
	{
	}
}
