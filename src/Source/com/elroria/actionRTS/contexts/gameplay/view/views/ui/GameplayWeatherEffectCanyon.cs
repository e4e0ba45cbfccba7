/*
 * Extends the basic weather effect with a second child particle system, "DustStorm", which is
 * shown and hidden alongside "Particles". The effect counts as running while either system plays.
 */
using UnityEngine;

namespace Source.com.elroria.actionRTS.contexts.gameplay.view.views.ui
{
    public class GameplayWeatherEffectCanyon : GameplayWeatherEffectBasic
    {
        #region Properties
        public override bool IsWeatherEffectRunning
        {
            get { return (_particleSystem != null && _particleSystem.isPlaying) || (_dustStormParticleSystem != null && _dustStormParticleSystem.isPlaying); }
        }
        #endregion

        #region Members
        protected GameObject _dustStormGameObject;
        protected ParticleSystem _dustStormParticleSystem;
        #endregion

        #region Methods
        public override void Init()
        {
            InitParticleSystem(out _particlesGameObject, out _particleSystem, "Particles");
            // Only the DustStorm result sets _isInitialized; the Particles result is not kept.
            _isInitialized = InitParticleSystem(out _dustStormGameObject, out _dustStormParticleSystem, "DustStorm");
        }

        public override void Update()
        {
            if (_isInitialized)
            {
                if (_showWeatherEffect)
                {
                    CheckParticleSystemToShowEffect(_particleSystem);
                    CheckParticleSystemToShowEffect(_dustStormParticleSystem);
                }
                else
                {
                    // Because && short-circuits, the DustStorm hide step runs only on frames where
                    // the Particles check reports no particles left. The GameObject turns off only
                    // when both checks report none.
                    if(!CheckParticleSystemToHideEffect(_particleSystem) && !CheckParticleSystemToHideEffect(_dustStormParticleSystem))
                    {
                        this.gameObject.SetActive(false);
                    }
                }
            }
        }
        #endregion
    }
}
