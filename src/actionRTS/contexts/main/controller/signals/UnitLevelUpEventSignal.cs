/*
 * StrangeIoC signal that passes a List of UnitLevelUpEventVO, so several unit entries can arrive
 * in one dispatch.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class UnitLevelUpEventSignal : Signal<List<UnitLevelUpEventVO>>
    {
    }
}
