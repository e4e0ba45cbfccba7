// What a scene holds besides its context entry point: the root views Unity's scene file would carry. The scene files are
// not part of the sources, so each root view is made as a prefab template (PrefabFactory fills its serialized fields with
// blank children), with the components the scene wires into those children, and created under the context's object, so
// the views register with that context as they do in the scene.
using System;
using System.Collections.Generic;
using System.Reflection;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.main.startup;
using com.elroria.gameEntity.model;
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
            if (scene == "BaseManagementScene") BaseManagement(context.transform);
        }

        /// <summary>The battle scene: the gameplay view, the navigation handler, the battle's state and animation managers
        /// (each battle starts from a new, uninitialized state), MapManager with its map view (MapView on the mapView
        /// object) and the camera rig (CameraManager's camera object with the combat and action cameras). The
        /// map view's mediator is bound through IMapView, which the IoC stand-in does not mediate, so the map is not filled
        /// with its 3D objects (terrain, tower and unit prefabs the shipped bundles do not hold); the battle runs on the
        /// signals that mediator would send.</summary>
        private static void Gameplay(Transform context) {
            Root(context, typeof(GameplayView));
            Root(context, typeof(NavigationHandlerView));
            Root(context, typeof(GameStateManager));
            Root(context, typeof(AnimationManager));
            Root(context, typeof(MapManager), map => PrefabFactory.Add(map.GetComponent<MapManager>().mapView, typeof(MapView)));
            Root(context, typeof(CameraManager), rig => {
                GameObject cameras = rig.GetComponent<CameraManager>().cameraObject;
                foreach (Type t in new[] { typeof(Camera), typeof(CombatCameraView), typeof(ActionCameraView), typeof(CameraShake) }) PrefabFactory.Add(cameras, t);
            });
        }

        /// <summary>The base scene: the navigation handler (tutorial chapters and teachings in the base) and the base view (its
        /// camera filled by the template) with a slot view and collider for each base slot of the balancing, as the scene
        /// places one per slot.</summary>
        private static void BaseManagement(Transform context) {
            BalancingModel balancing = MainContextEntryPoint.Instance.mainContext.injectionBinder.GetInstance<BalancingModel>();
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            Root(context, typeof(NavigationHandlerView));
            Root(context, typeof(BaseManagementView), root => {
                List<BuildingSlotView> slots = (List<BuildingSlotView>)typeof(BaseManagementView).GetField("slots", field).GetValue(root.GetComponent<BaseManagementView>());
                foreach (IPlayerbaseslotItemNodeVO slot in balancing.GetItemsByIdMask<IPlayerbaseslotItemNodeVO>(100000020)) {
                    GameObject go = new GameObject("slot " + slot.Id) { transform = { parent = root.transform } };
                    PrefabFactory.Add(go, typeof(BoxCollider));
                    BuildingSlotView view = (BuildingSlotView)PrefabFactory.Add(go, typeof(BuildingSlotView));
                    typeof(BuildingSlotView).GetField("id", field).SetValue(view, slot.Id);
                    slots.Add(view);
                }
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
