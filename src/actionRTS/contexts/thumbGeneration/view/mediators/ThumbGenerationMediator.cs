/*
 * Drives a thumbnail-generation loop. Once navigation finishes, it keeps the scene's existing map
 * view as a template and asks for the next map. Each confirm signal brings a map model and a file
 * name. The mediator replaces the previous copy of the map view with a fresh clone of the template
 * and fills it with the map. The ThumbGenerator component then takes a screenshot under that name,
 * and the next map is requested at once. The end signal only logs.
 */
using System;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.contexts.thumbGeneration.controller.signals;
using com.elroria.actionRTS.contexts.thumbGeneration.view.signals;
using com.elroria.actionRTS.navigation.signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.thumbGeneration.view.mediators {
    public class ThumbGenerationMediator : Mediator
    {
        private ThumbGenerator thumbGenerator;
        private GameObject mapViewGO;

        [Inject]
        public NavigationFinishedSignal NavigationFinishedSignal { get; set; }

        [Inject]
        public ThumbGenerationLoadNextMapSignal ThumbGenerationLoadNextMapSignal { get; set; }

        [Inject]
        public ThumbGenerationLoadNextMapConfirmSignal GetMapModelConfirmSignal { get; set; }

        [Inject]
        public ThumbGenerationEndSignal EndSignal { get; set; }

        public override void OnRegister() {
            base.OnRegister();
            NavigationFinishedSignal.AddListener(OnStartGame);
            GetMapModelConfirmSignal.AddListener(OnGetMapModelConfirm);
            EndSignal.AddListener(OnEndSignal);
            // Expects a scene object named "ThumbGenerator" that carries a ThumbGenerator
            // component.
            GameObject go = GameObject.Find("ThumbGenerator");
            thumbGenerator = go.GetComponent <ThumbGenerator>();
        }

        private void OnStartGame() {
            // The view present at start becomes the template that every later map is cloned from,
            // so it has to be captured before the first confirm signal arrives.
            mapViewGO = MonoSingleton<MapManager>.Instance.mapView;
            ThumbGenerationLoadNextMapSignal.Dispatch();
        }

        private void OnGetMapModelConfirm(IMapModel map, String fileName) {
            // On the first map the current view is still the template, and it is kept. From then
            // on it is the previous clone, which gets removed.
            if (this.mapViewGO != MonoSingleton<MapManager>.Instance.mapView)
            {
                // Destroy only takes effect at the end of the frame, so deactivating first keeps
                // the old clone out of the screenshot taken below.
                MonoSingleton<MapManager>.Instance.mapView.SetActive(false);
                GameObject.Destroy(MonoSingleton<MapManager>.Instance.mapView);
            }
            MonoSingleton<MapManager>.Instance.mapView = GameObject.Instantiate(mapViewGO) as GameObject;
            MonoSingleton<MapManager>.Instance.MapView = MonoSingleton<MapManager>.Instance.mapView.GetComponent<MapView>();
            MonoSingleton<MapManager>.Instance.MapView.Init(map.Size, BattleType.Pve);
            MonoSingleton<MapManager>.Instance.PopulateMap(MonoSingleton<MapManager>.Instance.mapView, map);
            thumbGenerator.CreateScreenshot(fileName);
            ThumbGenerationLoadNextMapSignal.Dispatch();
        }

        private void OnEndSignal() {
            Debug.Log("Finished");
        }
    }
}
