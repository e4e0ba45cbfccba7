/*
 * Plays a batch of logic actions as one timeline of map animations, camera moves and visual
 * events, each with its own orchestrator. PerformActions lets the camera part claim a lead-in that
 * pushes the map animations later, then asks GameStateManager to enter the player-action state for
 * the total time. Update advances all three orchestrators with the same frame delta.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.actions;
using com.elroria.actionRTS.contexts.gameplay.view.orchestrators;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.managers
{
    [Prefab("Managers/AnimationManager", true)]
    public class AnimationManager : MonoSingleton<AnimationManager>
    {
        // Orchestrators

        private readonly MapOrchestrator mapOrchestrator = new MapOrchestrator();
        private readonly CameraOrchestrator cameraOrchestrator = new CameraOrchestrator();
        private readonly VisualEventOrchestrator visualEventOrchestrator = new VisualEventOrchestrator();

        // State

        private float elapsedTime;
        private float totalTime;
        private bool isPlaying;

        // Init

        public void Init(IInputManager inputManager)
        {
            // A swipe in the default camera control set cancels the camera orchestrator's moves.
            inputManager.AddAction(ActionSet.CameraControlDefault, Touches.Swipe, OnSwipe);
        }

        // Public

        /// <summary>
        /// Cancel unit move animation.
        /// </summary>
        /// <param name="position">the current target unit position</param>
        /// <returns>true if successfull cancelled.</returns>
        public bool TryCancelUnitMoveAnimations(out GridIndex position, bool isActionCameraOff)
        {
            int actionIndex;
            if (!mapOrchestrator.TryStopUnitMoveAnimations(out position, out actionIndex, isActionCameraOff))
                return false;
            // Cutting a move short shrinks the map timeline, so camera and visual events are
            // stopped to match. The player-action timer is restarted with the time left; for
            // example, a new total of 3 s at 1.2 s elapsed gives 1.8 s.
            cameraOrchestrator.Stop(mapOrchestrator.TotalTime);
            visualEventOrchestrator.Stop(actionIndex);
            totalTime = mapOrchestrator.TotalTime;

            if (!MonoSingleton<GameStateManager>.Instance.StartPlayerAction(totalTime - elapsedTime))
            {
                Debug.LogWarning("Could not restart player action with new duration after canceling unit move animations!");
                // If the game state refuses the new duration, the whole playback is stopped and
                // the cancel reports failure.
                Stop();
                return false;
            }

            return true;
        }

        public void Stop()
        {
            if (isPlaying)
            {
                // isPlaying stays set here. With totalTime now 0, Update clears it as soon as all
                // three orchestrators report they are idle.
                mapOrchestrator.Stop(0);
                cameraOrchestrator.Stop(0);
                visualEventOrchestrator.Stop(0);
                totalTime = 0;
            }
        }

        // Private

        /// <summary>
        /// Called when a swipe gesture happens.
        /// </summary>
        private void OnSwipe(Gesture gesture)
        {
            cameraOrchestrator.Cancel();
        }

        public void PerformActions(List<model.actions.LogicActionModel> actions, GameObject mapView, bool isActionCameraOff = true)
        {
            // A new batch is ignored while one is playing.
            if (isPlaying)
                return;

            List<MapActionEvent> actionEvents = mapOrchestrator.CreateAnimations(actions, mapView.GetComponent<IMapView>(), isActionCameraOff);
            totalTime = mapOrchestrator.TotalTime;

            if (totalTime <= 0)
            {
                // With nothing to animate, the player action starts with zero length and nothing
                // is marked as playing.
                MonoSingleton<GameStateManager>.Instance.StartPlayerAction(0);
                return;
            }

            float cameraDuration = cameraOrchestrator.CreateAnimations(actionEvents, totalTime, isActionCameraOff);

            // Adjust animation start times.

            for (int i = 0; i < actionEvents.Count; i++)
            {
                MapActionEvent actionEvent = actionEvents[i];

                // The camera lead-in delays every map animation. With a 4 s map timeline and a 1.5
                // s camera duration, each start moves 1.5 s later and the total becomes 5.5 s.
                foreach (AnimationControl animation in actionEvent.Animations)
                    animation.TimeToStart += cameraDuration;
            }

            totalTime += cameraDuration;

            // Create Visual Events.

            visualEventOrchestrator.CreateEvents(actionEvents, totalTime);

            // Playback only begins if the game state accepts the player action.
            if (MonoSingleton<GameStateManager>.Instance.StartPlayerAction(totalTime))
            {
                elapsedTime = 0;
                isPlaying = true;
            }
        }

        /// <summary>
        /// Send update calls to each event.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (isPlaying)
            {
                float deltaTime = Time.deltaTime;
                elapsedTime += deltaTime;
                mapOrchestrator.Update(deltaTime);
                cameraOrchestrator.Update(deltaTime);
                visualEventOrchestrator.Update(deltaTime);

                // Playback ends only when the time is used up and no orchestrator is still
                // running.
                if (elapsedTime >= totalTime && !mapOrchestrator.IsPlaying && !cameraOrchestrator.IsPlaying && !visualEventOrchestrator.IsPlaying)
                    isPlaying = false;
            }
        }
    }
}
