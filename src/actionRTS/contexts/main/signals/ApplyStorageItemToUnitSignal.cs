/*
 * Strange IoC signal passing an ApplyStorageItemToUnitVo payload to its listeners.
 */
using com.elroria.actionRTS.contexts.main.signals.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.signals
{
	public class ApplyStorageItemToUnitSignal : Signal<ApplyStorageItemToUnitVo>
    {
    }
}
