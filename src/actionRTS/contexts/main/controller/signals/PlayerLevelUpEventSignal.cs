/*
 * StrangeIoC signal that passes a List of PlayerLevelUpEventVO, so one dispatch can carry several
 * level-up entries at once.
 */
using strange.extensions.signal.impl;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    public class PlayerLevelUpEventSignal : Signal<List<PlayerLevelUpEventVO>>
    {
    }
}
