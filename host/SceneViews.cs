// What a scene holds besides its context entry point: the root views Unity's scene file would carry. The scene files are
// not part of the sources, so each root view is made as a prefab template (PrefabFactory fills its serialized fields with
// blank children), with the components the scene wires into those children, and created under the context's object, so
// the views register with that context as they do in the scene.
using System;
using com.elroria.actionRTS.commons.cameras;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.views;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.navigation.view.views;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host {
    internal static class SceneViews {
        public static void Create(string scene, GameObject context) {
            if (scene == "GameplayScene") Gameplay(context.transform);
        }

        /// <summary>The battle scene: the gameplay view, the map (MapManager and the map view it points at), the camera
        /// rig (CameraManager's camera object with the combat and action cameras) and the navigation handler.</summary>
        private static void Gameplay(Transform context) {
            Root(context, typeof(GameplayView));
            Root(context, typeof(NavigationHandlerView));
            Root(context, typeof(MapManager), map => {
                MapView view = (MapView)PrefabFactory.Add(map.GetComponent<MapManager>().mapView, typeof(MapView));
                view.gridRenderer = (Renderer)PrefabFactory.Add(new GameObject("grid") { transform = { parent = view.transform } }, typeof(MeshRenderer));
                PrefabFactory.Add(view.SpawnTilePrefab, typeof(MeshRenderer));
                PrefabFactory.Add(view.SpawnTilePrefab, typeof(BoxCollider));
            });
            Root(context, typeof(CameraManager), rig => {
                GameObject cameras = rig.GetComponent<CameraManager>().cameraObject;
                foreach (Type t in new[] { typeof(Camera), typeof(CombatCameraView), typeof(ActionCameraView), typeof(CameraShake) }) PrefabFactory.Add(cameras, t);
            });
        }

        private static void Root(Transform context, Type view, Action<GameObject> wire = null) {
            GameObject template = PrefabFactory.Create(view, view.Name);
            wire?.Invoke(template);
            template.SetActive(false);   // the copy wakes once under the context, as the scene's objects do
            GameObject created = Object.Instantiate(template);
            created.name = view.Name;
            created.transform.SetParent(context, false);
            created.SetActive(true);
        }
    }
}
