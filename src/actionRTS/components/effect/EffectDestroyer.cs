/*
 * Removes its game object once every particle system beneath it has stopped playing. Start
 * collects the systems once, and Update checks them each frame.
 */
using com.elroria.actionRTS.commons;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.components.effect
{
    public class EffectDestroyer : MonoBehaviourBase
    {
        private ParticleSystem[] particleSystems;

        public override void Start()
        {
            base.Start();

            particleSystems = GetComponentsInChildren<ParticleSystem>();
        }

        public override void Update()
        {
            base.Update();

            // Despite its name, this counts the systems that are not playing. With no particle
            // systems, 0 equals 0 and the object is destroyed on the first Update.
            var alivePS = 0;
            for (var i = 0; i < particleSystems.Length; i++)
            {
                var ps = particleSystems[i];

                if (ps.isPlaying == false)
                {
                    alivePS++; // don't destroy if any of the ps is still playing
                }
            }

            if (alivePS == particleSystems.Length) // every particle system had finished playing
            {
                Destroy(gameObject);
            }
        }
    }
}
