using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.view.events.vo
{
    /// <summary>
    /// Visual Event Value Object
    /// </summary>
    public class DamageEventVO
    {
        /// <summary>
        /// The target entity id.
        /// </summary>
        public ServerEntityKey TargetId
        {
            get;
            set;
        }

        /// <summary>
        /// The shooter entity id.
        /// </summary>
        public ServerEntityKey ShooterId
        {
            get;
            set;
        }

        /// <summary>
        /// The damage of the event
        /// </summary>
        public float Damage
        {
            get;
            set;
        }

        /// <summary>
        /// The bonus damage attribute.
        /// </summary>
        public float BonusDamage
        {
            get;
            set;
        }

        /// <summary>
        /// Determines if the target was killed by this event.
        /// </summary>
        public bool TargetKilled
        {
            get;
            set;
        }
    }
}
