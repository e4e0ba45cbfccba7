/*
 * Runs a weather particle effect from a child object named "Particles" that fades in when shown
 * and dies out when hidden. Init finds the child, stops it and sets its start alpha to zero.
 * Update does nothing until Init has succeeded. After that, each frame it either plays the system
 * and raises the start alpha, or turns off emission, waits for the live particles to die, stops
 * the system and deactivates the GameObject.
 */
using UnityEngine;

namespace Source.com.elroria.actionRTS.contexts.gameplay.view.views
{
    public class GameplayWeatherEffectBasic : MonoBehaviour
    {
        #region Properties
        /// <summary>
        /// Setting false hides nothing at once; Update then fades the particles out and deactivates
        /// the GameObject. Setting true has to activate it, because Unity does not call Update on
        /// an inactive GameObject.
        /// </summary>
        public bool ShowWeatherEffect
        {
            get { return _showWeatherEffect; }
            set {
                _showWeatherEffect = value;
                //Show the weather effect, and enable this GameObject. All logic in the Update should start
                if (_showWeatherEffect)
                {
                    this.gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Reads false before Init, and false again once the hide path in Update has stopped the
        /// system.
        /// </summary>
        public virtual bool IsWeatherEffectRunning
        {
            get { return _particleSystem != null && _particleSystem.isPlaying; }
        }
        #endregion

        #region Members
        protected bool _isInitialized = false;
        protected bool _showWeatherEffect = false;

        protected GameObject _particlesGameObject;
        protected ParticleSystem _particleSystem;
        #endregion

        #region Methods
        public virtual void Init()
        {
            // Update does nothing unless this returns true, so a child without a ParticleSystem
            // leaves the effect inert.
            _isInitialized = InitParticleSystem(out _particlesGameObject, out _particleSystem, "Particles");
        }

        public virtual void Update()
        {
            if(_isInitialized)
            {
                if(_showWeatherEffect)
                {
                    CheckParticleSystemToShowEffect(_particleSystem);
                }
                else
                {
                    // Keeps the GameObject active while particles remain. For a null system the
                    // helper returns true, so the object stays active.
                    this.gameObject.SetActive(CheckParticleSystemToHideEffect(_particleSystem));
                }
            }
        }

        protected void CheckParticleSystemToShowEffect(ParticleSystem particleSystem)
        {
            if (particleSystem != null)
            {
                if (particleSystem.isStopped)
                {
                    particleSystem.Play(withChildren: true);
                }

                // Turns back on the emission that the hide path may have turned off, then raises
                // alpha by deltaTime each frame, so going from 0 to 1 takes about one second of
                // frames.
                if (particleSystem.isPlaying)
                {
                    ParticleSystem.EmissionModule emission = particleSystem.emission;
                    emission.enabled = true;

                    if (particleSystem.startColor.a < 1)
                    {
                        Color color = particleSystem.startColor;
                        color.a += Time.deltaTime;
                        particleSystem.startColor = color;
                    }
                }
            }
        }

        protected bool CheckParticleSystemToHideEffect(ParticleSystem particleSystem)
        {
            bool result = true;

            if (particleSystem != null)
            {
                if (particleSystem.IsAlive() && particleSystem.particleCount > 0)
                {
                    ParticleSystem.EmissionModule emission = particleSystem.emission;
                    emission.enabled = false; //The particles aren't coming from somewhere anymore
                }

                // Runs only once every live particle is gone. Emission is turned back on so the
                // next Play emits, the system is stopped, and alpha is reset to 0 so the next show
                // fades in from transparent.
                if (!particleSystem.isStopped && particleSystem.particleCount <= 0)
                {
                    ParticleSystem.EmissionModule emission = particleSystem.emission;
                    emission.enabled = true;

                    particleSystem.Stop(withChildren: true);
                    Color color = particleSystem.startColor;
                    color.a = 0;
                    particleSystem.startColor = color;
                }

                result = particleSystem.particleCount > 0; //If there are no more particles, the effect is finished
            }

            return result;
        }

        protected bool InitParticleSystem(out GameObject particlesGameObject, out ParticleSystem particleSystem, string particleSystemName)
        {
            bool result = false;
            particlesGameObject = this.gameObject.transform.Find(particleSystemName).gameObject;
            if (particlesGameObject != null)
            {
                particleSystem = particlesGameObject.GetComponent<ParticleSystem>();
                if (particleSystem != null)
                {
                    // Stopping the system and zeroing alpha here means the first show always
                    // starts with a fade-in.
                    particleSystem.Stop(true);
                    var color = particleSystem.startColor;
                    color.a = 0; //Set the alpha to zero when we initialize the particle system
                    particleSystem.startColor = color;
                    result = true;
                }
            }
            else
            {
                particleSystem = null;
            }
            return result;
        }
        #endregion
    }
}
