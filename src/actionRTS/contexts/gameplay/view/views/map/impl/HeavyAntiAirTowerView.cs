using System.Collections;
using UnityEngine;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    /// <summary>
    /// A tower with several barrels that fire in turn, one per shot.
    /// </summary>
    public class HeavyAntiAirTowerView : TowerView
    {
        /// <summary>
        ///   The end point of the barrels in world coordinates. The first element indicates the upper barrel; 
        ///   the second one the lower one (based on the in-game view where north is top and east is right)
        /// </summary>
        [Header("Multiple barrels")]
        public Transform[] BarrelEndpoints;

        private int _currentlyUsedBarrelIndex;

        public override void ShootAt(Vector3 targetPoint, UnitType targetType)
        {
            // Advances before firing, so the first shot uses barrel 1, or barrel 0 when there is
            // only one. Then the index wraps around.
            _currentlyUsedBarrelIndex++;
            if (_currentlyUsedBarrelIndex >= BarrelEndpoints.Length)
                _currentlyUsedBarrelIndex = 0;

            StartCoroutine(PlayShootingAnimationForSpecificBarrel(_currentlyUsedBarrelIndex));
        }

        /// <summary>
        /// Returns the barrel used by the last shot, and barrel 0 before any shot. BarrelEndpoints
        /// must not be empty.
        /// </summary>
        public override Vector3 GetCurrentBarrelEndPoint(UnitType targetType)
        {
            return BarrelEndpoints[_currentlyUsedBarrelIndex].position;
        }

        protected IEnumerator PlayShootingAnimationForSpecificBarrel(int usedBarrelIndex)
        {
            TriggerAnimation(ShootingAnimationHash);
            AudioManager.Instance.Play(ShootSound);
            // The effect index passed to the instantiator must match the barrel order in
            // BarrelEndpoints.
            BarrelEffectInstantiator.InstantiateBurst(usedBarrelIndex);
            yield return new WaitForSeconds(shotEffectDuration);
        }
    }
}
