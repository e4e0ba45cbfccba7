using System;
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.commons;
using com.elroria.ggLog;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.components.effect
{
    /// <summary>
    /// One step of a sequence: a prefab, the place to spawn it, and the delay after the step
    /// before.
    /// </summary>
    [Serializable]
    public class PrefabSlot
    {
        public GameObject Prefab;

        public Transform TargetPosition;

        [Tooltip("Time offset to instantiate this prefab after the previous one.")]
        public float Delay;
    }

    /// <summary>
    /// Spawns its slots one after another with their delays, then destroys itself.
    /// </summary>
    public class SequencePrefabInstantiator : MonoBehaviourBase
    {
        public List<PrefabSlot> PrefabSlots;

        public Action PrefabInstantiatedCallback; 

        /// <summary>
        ///     Activates a coroutine for instantiating prefabs and passing them to the hierarchy.
        /// </summary>
        public void RunSequence()
        {
            if (PrefabSlots.Count == 0)
            {
                GGLog.LogWarning("No slots in the sequence!", LogMessageType.Assets);
                return;
            }

            // Detached so that the parent being moved or destroyed does not affect the running
            // sequence.
            transform.parent = null; // Ignore parent.

            StartCoroutine(InstantiateAllNodesCoroutine()); // Activate the coroutine.
        }

        /// <summary>
        ///     Coroutine for instantiating all the prefabs.
        /// </summary>
        private IEnumerator InstantiateAllNodesCoroutine()
        {
            // The first slot's delay is waited for before anything is spawned; every later slot
            // waits for its own delay.
            var firstNode = PrefabSlots[0]; // First node in the effect chain.

            // Wait for the first node's delay.
            yield return new WaitForSeconds(firstNode.Delay);

            // Loop through the effect slots.
            for (var i = 0; i < PrefabSlots.Count; i++)
            {
                var slot = PrefabSlots[i]; // Current slot.

                // Instantiate the prefab in the appropriate position.
                InstantiatePrefab(slot.Prefab, slot.TargetPosition);

                var lastSlotIndex = PrefabSlots.Count - 1; // Last slot index.

                if (i == lastSlotIndex)
                {
                    break; // There are enough effects.
                }

                // Wait until the next effect is needed.
                var nextSlot = PrefabSlots[i + 1];
                yield return new WaitForSeconds(nextSlot.Delay);
            }

            // Reached only after the last slot, because the break leaves the loop at that point.
            Destroy(gameObject);
        }

        private void InstantiatePrefab(GameObject prefab, Transform targetPosition)
        {
            if (prefab == null)
            {
                GGLog.LogWarning("No prefab specified!", LogMessageType.Assets);
                return;
            }

            if (targetPosition == null)
            {
                GGLog.LogWarning("No target position specified!", LogMessageType.Assets);
                return;
            }

            // This activates the prefab asset itself, so that the copy starts out active.
            prefab.SetActive(true);
            var prefabInstance = (GameObject) Instantiate(prefab, targetPosition.position, Quaternion.identity);

            if (prefabInstance.GetComponent<EffectDestroyer>() == null)
            {
                prefabInstance.AddComponent<EffectDestroyer>();
            }

            // Called only when a prefab was actually spawned; a null callback throws here.
            PrefabInstantiatedCallback();
        }
    }
}
