/*
 * StrangeIoC signal that passes a ResourcesChangedVO snapshot of resource amounts to its
 * listeners.
 */
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class ResourcesChangedSignal : Signal<ResourcesChangedVO>
    {
    }
}
