/*
 * Carries the version-check response into LogVersionCheckCommand by injection.
 */
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using strange.extensions.signal.impl;

namespace com.elroria.externalLogging.signals
{
	public class LogVersionCheckSignal : Signal<ResponseVersionCheckNetwork>
	{
	}
}
