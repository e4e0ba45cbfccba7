/*
 * Strange signal that hands a PELSALIAWebServiceResponseVO to each listener.
 */
using com.elroria.network.worldassignment.vos;
using strange.extensions.signal.impl;

namespace com.elroria.network.worldassignment.signals
{
	public class WebServiceResponseSignal : Signal<PELSALIAWebServiceResponseVO>{}
}
