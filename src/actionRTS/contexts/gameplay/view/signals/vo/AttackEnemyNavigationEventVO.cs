/*
 * Plain data holder whose public fields pair a unit key with a target key.
 */
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo {
    public class AttackEnemyNavigationEventVO {
        public ServerEntityKey UnitID;
        public ServerEntityKey TargetID;
    }
}
