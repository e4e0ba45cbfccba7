/*
 * Spawns copies of a prefab under one source transform or all of them, either at once, after a
 * delay, or as a spaced burst driven by a coroutine. Each copy sits at its source's origin and
 * gets an EffectDestroyer, so it removes itself after its particles finish.
 */
using System.Collections;
using com.elroria.actionRTS.commons;
using UnityEngine;

namespace com.elroria.actionRTS.components.effect
{
    public class EffectInstantiator : MonoBehaviourBase
    {
        public GameObject prefab;

        [Tooltip("Time interval between shots.")]
        public float TimeInterval;

        public int ShotsNumber = 1;

        [Tooltip("Places to instantiate the effect.")]
        public Transform[] sources;

        /// <summary>
        /// Uses the inspector values TimeInterval and ShotsNumber; a usedSourceIndex of -1 means
        /// every source.
        /// </summary>
        public void InstantiateBurst(int usedSourceIndex = -1)
        {
            InstantiateBurst(TimeInterval, ShotsNumber, usedSourceIndex);
        }

        public void InstantiateBurst(float delay, int count, int usedSourceIndex)
        {
            StartCoroutine(InstantiateBurstCoroutine(delay, count, usedSourceIndex));
        }

        /// <summary>
        /// Spawns first and waits afterwards, so a count of 3 with a delay of 0.5 spawns at 0, 0.5
        /// and 1.0 seconds; a count of 0 or less spawns nothing.
        /// </summary>
        IEnumerator InstantiateBurstCoroutine(float delay, int count, int usedSourceIndex)
        {
            while(count > 0)
            {
                Instantiate(usedSourceIndex);

                yield return new WaitForSeconds(delay);

                count--;
            }
        }

        /// <summary>
        /// An int argument such as Instantiate(2) picks this overload, which treats 2 as a source
        /// index, not a delay.
        /// </summary>
        public void Instantiate(int usedSourceIndex = -1)
        {
            if (prefab == null)
            {
                return;
            }

            for (var i = 0; i < sources.Length; i++)
            {
                // Skips all but the requested index; an index outside the array matches nothing,
                // so nothing spawns.
                if (usedSourceIndex != -1 && usedSourceIndex != i)
                {
                    continue;
                }

                var source = sources[i];
                if (source != null)
                {
                    var effectInstance = Instantiate(prefab);
                    // The instance has no parent yet, so these world values equal its local ones.
                    // SetParent with false keeps them as local values, which places the copy at
                    // the source's origin and orientation.
                    effectInstance.transform.position = Vector3.zero;
                    effectInstance.transform.rotation = Quaternion.identity;
                    effectInstance.transform.SetParent(source, false);

                    if (effectInstance.GetComponent<EffectDestroyer>() == null)
                    {
                        effectInstance.AddComponent<EffectDestroyer>(); // this will destroy the effect instance once it had finished playing
                    }
                }
            }
        }

        /// <summary>
        ///     Waits delayInSeconds before starting the instantiation.
        /// </summary>
        /// <param name="delayInSeconds">time interval in seconds</param>
        public void Instantiate(float delayInSeconds)
        {
            // start coroutine - wait and call Instantiate    
            StartCoroutine(DelayInstantiation(delayInSeconds));
        }

        /// <summary>
        /// Instantiate() with no argument resolves to the int overload with its -1 default, so
        /// every source gets a copy.
        /// </summary>
        IEnumerator DelayInstantiation(float delayInSeconds)
        {
            // wait delay
            yield return new WaitForSeconds(delayInSeconds);

            // call instantiate
            Instantiate();
        }
    }
}
