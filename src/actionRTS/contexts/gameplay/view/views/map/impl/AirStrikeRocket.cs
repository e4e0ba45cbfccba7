/*
 * Projectile that launches from a fixed offset relative to its target rather than from its spawn
 * point. Init moves it to target plus TargetOffset before the base Init, so the base derives Speed
 * from that start. GetFlyingDuration(endPoint) uses the same offset start. The gizmos draw the
 * offset start, a line back to the current position, and a marker there.
 */
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class AirStrikeRocket : Projectile
    {
        [SerializeField]
        protected Vector3 TargetOffset;
        [SerializeField]
        protected float ExplosionHitDelay;
        
        public override void Init(Vector3 target, float duration)
        {
            transform.position = target + TargetOffset;
            base.Init(target, duration);
        }

        public virtual float GetFlyingDuration(Vector3 endPoint)
        {
            //Because the air strike rocket starts at a different place, we have to apply the offset
            Vector3 startPointWithOffset = endPoint + TargetOffset;
            // For example, an offset of (0,40,-30) gives a distance of 50, which at Speed 25 takes
            // 2 seconds.
            return GetFlyingDuration(startPointWithOffset, endPoint);
        }

        /// <summary>
        /// Returns the inspector value unchanged. Nothing in this class applies the delay itself.
        /// </summary>
        public float GetExplosionHitDelay()
        {
            return ExplosionHitDelay;
        }

        public void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(transform.position + TargetOffset, 2f);

            Gizmos.color = Color.green;
            Gizmos.DrawLine(transform.position + TargetOffset, transform.position);

            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, 1f);
        }
    }
}
