/*
 * Declares a signal that dispatches a single AttackEnemyTargetVO payload to its listeners.
 */
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.model;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals {
    public class AttackEnemyTargetSignal : Signal<AttackEnemyTargetVO> {}
}
