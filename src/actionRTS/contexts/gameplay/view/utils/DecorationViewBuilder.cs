/*
 * Places map decorations. Each visual component is queued together with a shared "Decorations"
 * layer object parented under the map, and its prefab is requested through PrefabHelper with a
 * callback. The callback pops the oldest queued entry, then positions, rotates and links the
 * delivered instance under that layer. Matching is by queue order, not by prefab name, so
 * instances must arrive in the order they were requested. The static queue is shared by every
 * call.
 */
using com.elroria.actionRTS.commons.map.utils.helpers;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.ggLog;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.utils
{
    /// <summary>
    /// This static class is used for painting the decoration assets on the map (use of the prefab name)
    /// </summary>
    public static class DecorationViewBuilder
    {
        /// <summary>
        /// Holds a decoration waiting for its prefab together with the layer it is placed in.
        /// </summary>
        private class AssetDecoration
        {
            public IVisualComponent visualComponent;
            public GameObject layer;
        }

        /// <summary>
        /// Pending decorations in request order. Being static, entries from separate
        /// CreateDecorationsOnMap calls share this one queue.
        /// </summary>
        private static readonly List<AssetDecoration> DecorationsToCreate = new List<AssetDecoration>();

        /// <summary>
        /// Creates decorations and the decoration layer.
        /// </summary>
        /// <param name="mapGO">Map game object.</param>
        /// <param name="trees">Decorations list.</param>
        public static void CreateDecorationsOnMap(GameObject mapGO, IList<IVisualComponent> trees)
        {
            // create decorations
            GameObject layer = new GameObject("Decorations");
            layer.transform.parent = mapGO.transform;
            for (int i = 0; i < trees.Count; ++i)
            {
                IVisualComponent visualComponent = trees[i];
                // Queued before the request, so the entry is already present even if the callback
                // runs immediately.
                DecorationsToCreate.Add(new AssetDecoration { layer = layer, visualComponent = visualComponent });
                PrefabHelper.InstantiateForCurrentSetting(visualComponent.PrefabName, CreateDecorationOnMap);

            }
        }

        private static void CreateDecorationOnMap(String prefabName, GameObject gameObject)
        {
            // The prefab name argument is not used for matching, and a delivery that arrives with
            // an empty queue does nothing.
            if (DecorationsToCreate.Count > 0)
            {
                AssetDecoration decoration = DecorationsToCreate[0];
                DecorationsToCreate.RemoveAt(0);
                CreateDecorationOnMap(gameObject, decoration.visualComponent, decoration.layer);
            }
        }

        private static void CreateDecorationOnMap(GameObject go, IVisualComponent visualComponent, GameObject layer)
        {
            // The entry was already dequeued, so a missing prefab only drops that decoration and
            // later deliveries stay paired with their own entries.
            if (go == null)
            {
                GGLog.LogWarning("Prefab not found: " + visualComponent.PrefabName, LogMessageType.Assets);
                return;
            }

            // visual position and rotation:
            Vector3 position = MapHelper.GetWorldCenterPosition(visualComponent.Position, visualComponent.Size);
            go.transform.parent = layer.transform;
            go.transform.position = position;
            // Both branches set only the yaw about the Y axis, in degrees.
            if (visualComponent.RandomRotation)
            {
                go.transform.rotation = Quaternion.Euler(0f, UnityEngine.Random.Range(0f, 360f), 0f);
            } else
            {
                go.transform.rotation = Quaternion.Euler(0f, visualComponent.DefaultRotation, 0f);
            }

            // map reference:
            IModelReference modelReference = go.GetComponent<IModelReference>();
            // Prefabs without an IModelReference component are still placed but carry no model id.
            if (modelReference != null)
            {
                modelReference.ModelUniqueId = visualComponent.ModelUniqueId;
            }
        }
    }
}
