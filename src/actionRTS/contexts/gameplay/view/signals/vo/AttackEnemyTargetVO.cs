/*
 * Plain data holder that pairs an enemy key with a unit key through settable properties.
 */
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo {
    public class AttackEnemyTargetVO {
        public ServerEntityKey EnemyUniqueId { get; set; }
        public ServerEntityKey UnitUniqueId { get; set; }
    }
}
