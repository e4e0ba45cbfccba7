/*
 * Declares a payload-free signal; dispatching it carries no data to listeners.
 */
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals {
    public class ExitBattleReplaySignal : Signal {}
}
