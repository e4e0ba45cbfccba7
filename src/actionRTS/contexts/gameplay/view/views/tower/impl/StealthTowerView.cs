/*
 * Tower view that starts hidden and reveals itself the first time it aims. SetHidden mirrors the
 * state into the box collider (enabled only when revealed) and into the animator bool
 * "isRevealed", and starts the revealing effect after revealingEffectDelay on every reveal. While
 * hidden, aiming takes revealingTime instead of the base duration. OnEnable reapplies the current
 * state, so a revealed tower plays the effect again when re-enabled.
 */
using com.elroria.actionRTS.components.effect;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.tower.impl
{
    public class StealthTowerView : TowerView
    {
        public EffectInstantiator RevealingEffectInstantiator;
        public float revealingTime = 1f;
        public float revealingEffectDelay = 0.5f;
        private readonly int RevealingAnimationHash = Animator.StringToHash("isRevealed");

        private BoxCollider BoxCollider;

        protected override void Awake()
        {
            base.Awake();
            this.BoxCollider = GetComponent<BoxCollider>();
            // Sets the GameObject's tag, so lookups by the "Tower" tag find this object.
            base.tag = "Tower";
            this.SetHidden(true);
        }

        public override void SetHidden(bool hidden)
        {
            base.SetHidden(hidden);

            if (this.BoxCollider != null)
            {
                this.BoxCollider.enabled = !hidden;
            }

            if (this.animator != null)
            {
                animator.SetBool(this.RevealingAnimationHash, !hidden);
            }
            
            if (!hidden)
            {
                RevealingEffectInstantiator.Instantiate(revealingEffectDelay);
            }
        }

        public override float GetAimingDuration(Vector3 targetPoint, UnitType targetType)
        {
            return IsHidden ? this.revealingTime : base.GetAimingDuration(targetPoint, targetType);
        }

        public override void AimAt(Transform target, UnitType targetType, float totalDuration, float prepareDuration)
        {
            // Reveals first, so the base aim starts with the collider enabled and the animator
            // already revealed.
            if (this.IsHidden)
            {
                this.SetHidden(false);
            }
            base.AimAt(target, targetType, totalDuration, prepareDuration);
        }
        
        protected void OnEnable()
        {
            SetHidden(IsHidden);
        }
    }
}
