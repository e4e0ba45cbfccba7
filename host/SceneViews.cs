// What a scene holds besides its context entry point: the root views Unity's scene file would carry. The scene files are
// not part of the sources, so each root view is made as a prefab template (PrefabFactory fills its serialized fields with
// blank children), with the components the scene wires into those children, and created under the context's object, so
// the views register with that context as they do in the scene.
using System;
using System.Collections.Generic;
using System.Reflection;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.defense.view.views;
using com.elroria.actionRTS.contexts.main.startup;
using com.elroria.gameEntity.model;
using com.elroria.actionRTS.commons.cameras;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.contexts.gameplay.view.views;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.navigation.view.views;
using com.elroria.actionRTS.contexts.main.pointevents.view.views;
using com.elroria.actionRTS.contexts.main.retentionchests.view.views;
using UnityEngine.UI;
using com.elroria.actionRTS.contexts.sagamap.view.views.sagamap;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host {
    internal static class SceneViews {
        public static void Create(string scene, GameObject context) {
            if (scene == "GameplayScene") Gameplay(context.transform);
            if (scene == "BaseManagementScene") BaseManagement(context.transform);
            if (scene == "DefenseScene") Defense(context.transform);
            if (scene == "SagaMapScene") SagaMap(context.transform);
        }

        /// <summary>The battle scene: its UI canvas, the gameplay view, the navigation handler, the battle's animation and
        /// state managers (each battle starts from a new, uninitialized state), MapManager with its map view (MapView and
        /// the spawn zone animator on the mapView object, a collider and the SpawnTile tag on the spawn tile template, the MoveTarget tag on the move target marker's collider) and the rock and wall
        /// pieces the scene lists, and the camera rig (CameraManager's camera object with the combat and action cameras and
        /// the combat camera's settings; tagged MainCamera). The map's 3D objects come from the bundles' blank placeholder prefabs.</summary>
        private static void Gameplay(Transform context) {
            Root(context, typeof(CanvasView), canvas => PrefabFactory.Add(canvas, typeof(RectTransform)));
            Root(context, typeof(GameplayView));
            Root(context, typeof(NavigationHandlerView));
            Root(context, typeof(AnimationManager));   // updated before the state manager, whose commit may start the next animation
            Root(context, typeof(GameStateManager));
            Root(context, typeof(MapManager), map => {
                MapManager manager = map.GetComponent<MapManager>();
                MapView view = (MapView)PrefabFactory.Add(manager.mapView, typeof(MapView));
                PrefabFactory.Add(view.SpawnTilePrefab, typeof(BoxCollider));
                view.SpawnTilePrefab.tag = "SpawnTile";   // as the prefab is tagged: a tap on it spawns the selected unit
                view.movementTargetMarker.Collider.tag = "MoveTarget";
                PrefabFactory.Add(manager.mapView, typeof(SpawnZonesAnimator));
                manager.RockPieces = new List<RockPieceConfig> { Piece("Alpine_Rock_1x1", new[,] { { true } }) };
                manager.WallPieces = new List<RockPieceConfig> { Piece("Alpine_Wall_2x1", new[,] { { true, true } }),
                    Piece("Alpine_Wall_Corner", new[,] { { true, true }, { true, false } }) };
            });
            Root(context, typeof(CameraManager), rig => {
                GameObject cameras = rig.GetComponent<CameraManager>().cameraObject;
                foreach (Type t in new[] { typeof(Camera), typeof(CombatCameraView), typeof(ActionCameraView), typeof(CameraShake) }) PrefabFactory.Add(cameras, t);
                cameras.tag = "MainCamera";   // the scene's camera, through which touches pick the map's objects
                // The camera's settings asset: one set whose default zoom is the middle stage, the zoom the tutorial's
                // camera moves ask for, on any screen (the target aspect alone scales the zoom range).
                cameras.GetComponent<CombatCameraView>().Configuration.Propertieses = new[] {
                    new CombatCameraConfiguration.Properties { targetAspectRatioFactor = 1, zoomDefault = 139 } };
            });
        }

        /// <summary>The base scene: its UI canvas, the navigation handler (tutorial chapters and teachings in the base), the watcher of running
        /// processes (CurrentProcessesView, which finishes them when due and refreshes the processes panel), the point-event
        /// icon, the PvP retention chest (its progress toggles and reward rows) and the base view (its
        /// camera filled by the template) with a slot view and collider for each base slot of the balancing, as the scene
        /// places one per slot, each on its own spot.</summary>
        private static void BaseManagement(Transform context) {
            BalancingModel balancing = MainContextEntryPoint.Instance.mainContext.injectionBinder.GetInstance<BalancingModel>();
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            Root(context, typeof(CanvasView), canvas => PrefabFactory.Add(canvas, typeof(RectTransform)));
            Root(context, typeof(NavigationHandlerView));
            Root(context, typeof(CurrentProcessesView));
            Root(context, typeof(PointEventIconView));
            Root(context, typeof(RetentionChestPvpView), chest => {
                RetentionChestPvpView view = chest.GetComponent<RetentionChestPvpView>();
                PrefabFactory.Add(((GameObjectPool)typeof(RetentionChestPvpView).GetField("ProgressObjectPool", field).GetValue(view)).Template, typeof(Toggle));
                PrefabFactory.Add(((RewardsView)typeof(RetentionChestPvpView).GetField("Rewards", field).GetValue(view)).RewardItemPool.Template, typeof(RewardItemView));
            });
            Root(context, typeof(BaseManagementView), root => {
                List<BuildingSlotView> slots = (List<BuildingSlotView>)typeof(BaseManagementView).GetField("slots", field).GetValue(root.GetComponent<BaseManagementView>());
                foreach (IPlayerbaseslotItemNodeVO slot in balancing.GetItemsByIdMask<IPlayerbaseslotItemNodeVO>(100000020)) {
                    // The scene lays the slots out on the ground apart from each other: here a row, 20 units apart.
                    GameObject go = new GameObject("slot " + slot.Id) { transform = { parent = root.transform, localPosition = new Vector3(20 * slots.Count, 0, 0) } };
                    PrefabFactory.Add(go, typeof(BoxCollider));
                    BuildingSlotView view = (BuildingSlotView)PrefabFactory.Add(go, typeof(BuildingSlotView));
                    typeof(BuildingSlotView).GetField("id", field).SetValue(view, slot.Id);
                    slots.Add(view);
                }
            });
        }

        /// <summary>The defense scene: its UI canvas, the navigation handler and the defense view, whose camera, terrain
        /// container and pools the template fills: the slot rows carry a slot view and its collider, the item rows an item
        /// view and its collider (the view lays each row on its map tile), and the rock and wall pieces the scene lists.</summary>
        private static void Defense(Transform context) {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            Root(context, typeof(CanvasView), canvas => PrefabFactory.Add(canvas, typeof(RectTransform)));
            Root(context, typeof(NavigationHandlerView));
            Root(context, typeof(DefenseView), root => {
                DefenseView view = root.GetComponent<DefenseView>();
                Func<string, GameObject> template = pool => ((GameObjectPool)typeof(DefenseView).GetField(pool, field).GetValue(view)).Template;
                foreach (Type t in new[] { typeof(BoxCollider), typeof(DefenseSlotView) }) PrefabFactory.Add(template("SlotObjectPool"), t);
                foreach (Type t in new[] { typeof(BoxCollider), typeof(DefenseItemView) }) PrefabFactory.Add(template("ItemObjectPool"), t);
                typeof(DefenseView).GetField("RockPieces", field).SetValue(view, new List<RockPieceConfig> { Piece("Alpine_Rock_1x1", new[,] { { true } }) });
                typeof(DefenseView).GetField("WallPieces", field).SetValue(view, new List<RockPieceConfig> { Piece("Alpine_Wall_2x1", new[,] { { true, true } }),
                    Piece("Alpine_Wall_Corner", new[,] { { true, true }, { true, false } }) });
            });
        }

        /// <summary>The saga map scene: its UI canvas, the navigation handler (teachings on the map) and the saga map view, whose
        /// camera (the scene's main camera) looks down on the ground, where the chapters' stage buttons lie.</summary>
        private static void SagaMap(Transform context) {
            Root(context, typeof(CanvasView), canvas => PrefabFactory.Add(canvas, typeof(RectTransform)));
            Root(context, typeof(NavigationHandlerView));
            Root(context, typeof(SagaMapView), map => {
                Transform camera = ((Component)typeof(SagaMapView).GetField("CameraView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(map.GetComponent<SagaMapView>())).transform;
                camera.gameObject.tag = "MainCamera";
                camera.localPosition = new Vector3(0, 60, 0);
                camera.localRotation = Quaternion.Euler(90, 0, 0);
            });
        }

        /// <summary>A rock or wall piece prefab of the scene's lists: its name (the asset placed for it) and footprint.</summary>
        private static RockPieceConfig Piece(string name, bool[,] usedTiles) {
            RockPieceConfig piece = PrefabFactory.Create(typeof(RockPieceConfig), name).GetComponent<RockPieceConfig>();
            piece.Height = usedTiles.GetLength(0);
            piece.Width = usedTiles.GetLength(1);
            piece.UsedTiles = usedTiles;
            return piece;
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
