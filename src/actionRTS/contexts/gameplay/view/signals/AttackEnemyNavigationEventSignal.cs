/*
 * Declares a signal whose dispatch carries an AttackEnemyNavigationEventVO payload to listeners.
 */
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals {
    public class AttackEnemyNavigationEventSignal : Signal<AttackEnemyNavigationEventVO> {}
}
