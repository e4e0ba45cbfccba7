/*
 * Declares a signal whose dispatch carries a SelectEnemyTargetVO payload to listeners.
 */
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals {
    public class SelectEnemyTargetSignal : Signal<SelectEnemyTargetVO> {}
}
