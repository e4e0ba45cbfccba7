/*
 * Turns one batch of map action events into a timeline of camera changes and plays them as time
 * advances. CreateAnimations sends each event to a builder by its action type; each builder adds
 * timed actions that set up an action camera rig, or clear it with null. The actions are sorted,
 * shifted so none starts before zero, and queued. Update must then be called each frame: it plays
 * every queued action whose time has come and ends playback once TotalTime has passed and the
 * queue is empty. Cancel and Stop trim the queue.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.gameplay.model.actions.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.actions;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.camera;
using com.elroria.actionRTS.contexts.main.model;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.orchestrators
{
    public class CameraOrchestrator
    {
        /// <summary>
        /// Held in ascending TimeToStart order, since Update only ever checks the front of the
        /// queue.
        /// </summary>
        private readonly Queue<CameraAction> actionsToPlay = new Queue<CameraAction>();

        /// <summary>
        /// Length of the sequence in seconds; playback cannot end before elapsed time reaches it.
        /// It is set by CreateAnimations and Stop and is not shifted with the action times.
        /// </summary>
        public float TotalTime { get; private set; }
        public bool IsPlaying { get; private set; }

        /// <summary>
        /// Last action Update played; Cancel checks its CanBeCancelled flag. Cleared when playback
        /// ends.
        /// </summary>
        private CameraAction currentPlayingCameraAction;

        /// <summary>
        /// Seconds since CreateAnimations started the sequence; compared against each action's
        /// shifted TimeToStart.
        /// </summary>
        private float elapsedTime;

        /// <summary>
        /// Does nothing while a non-cancellable action (a framing shot or a rig reset) was the last
        /// one played; otherwise drops all pending actions and returns to the combat camera.
        /// </summary>
        public void Cancel()
        {
            if (IsPlaying)
            {
                if (currentPlayingCameraAction == null || currentPlayingCameraAction.CanBeCancelled)
                {
                    Stop();
                    MonoSingleton<CameraManager>.Instance.SetCombatCamera();
                }
            }
        }

        /// <summary>
        /// Keeps only actions that start before timeToStop and makes that time the new end. With
        /// the default 0 every shifted time is zero or more, so the queue is emptied and the next
        /// Update ends playback.
        /// </summary>
        public void Stop(float timeToStop = 0)
        {
            TotalTime = timeToStop;
            // Copied to an array first because a Queue cannot drop items from its middle; the
            // queue is rebuilt from the copy.
            CameraAction[] camActions = actionsToPlay.ToArray();
            actionsToPlay.Clear();
            for (int i = 0; i < camActions.Length; i++)
            {
                CameraAction mcAction = camActions[i];
                if (mcAction.TimeToStart < timeToStop)
                {
                    actionsToPlay.Enqueue(mcAction);
                }
            }
        }

        /// <summary>
        /// Returns how many seconds every action was shifted forward so none starts before zero, or
        /// 0 when the camera manager has no camera actions, in which case nothing is queued and
        /// IsPlaying is unchanged.
        /// </summary>
        public float CreateAnimations(List<MapActionEvent> visualEvents, float totalTime, bool isActionCameraOff)
        {
            if (!MonoSingleton<CameraManager>.Instance.HasCameraActions)
            {
                return 0.0f;
            }

            TotalTime = totalTime;
            List<CameraAction> newActions = new List<CameraAction>();

            for (int i = 0; i < visualEvents.Count; i++)
            {
                MapActionEvent a = visualEvents[i];
                switch (a.Action.Type)
                {
                    case ActionType.UnitMove:
                        CreateUnitMoveAction(newActions, a, isActionCameraOff);
                        break;
                    case ActionType.UnitDestroyed:
                        CreateUnitDestroyedAction(newActions, a, visualEvents, isActionCameraOff);
                        break;
                    case ActionType.EnemyDestroyed:
                        CreateEnemyDestroyedAction(newActions, a, visualEvents, isActionCameraOff);
                        break;
                    case ActionType.AirStrikeAttack:
                        CreateAirStrikeAttackAction(newActions, a, visualEvents, isActionCameraOff);
                        break;
                    case ActionType.UnitAttack:
                        CreateUnitAttackAction(newActions, a, visualEvents, isActionCameraOff);
                        break;
                }
            }

            // Sorting before enqueuing is what lets Update rely on the queue front being the
            // earliest action.
            newActions.Sort((a, b) => a.TimeToStart > b.TimeToStart ? 1 : a.TimeToStart < b.TimeToStart ? -1 : 0);

            actionsToPlay.Clear();
            // Starts at 0, so it only becomes negative when some action starts before zero;
            // actions starting later never change it.
            float minTimeToStart = 0;
            for (int i = 0; i < newActions.Count; i++)
            {
                CameraAction action = newActions[i];
                actionsToPlay.Enqueue(action);
                if (action.TimeToStart < minTimeToStart)
                {
                    minTimeToStart = action.TimeToStart;
                }
            }

            minTimeToStart = Math.Abs(minTimeToStart);
            // The queue holds the same CameraAction objects, so shifting the list also shifts the
            // queued actions. Example: times -0.3 and 1.0 with min -0.3 become 0 and 1.3, and 0.3
            // is returned.
            for (int i = 0; i < newActions.Count; i++)
            {
                newActions[i].TimeToStart += minTimeToStart;
            }

            elapsedTime = 0;
            IsPlaying = true;

            return minTimeToStart;
        }

        /// <summary>
        /// Linear scan that returns the first event of the given type, or null when none is
        /// present.
        /// </summary>
        private MapActionEvent FindActionEvent(List<MapActionEvent> visualEvents, ActionType actionType)
        {
            for (int i = 0; i < visualEvents.Count; i++)
            {
                MapActionEvent mapActionEvent = visualEvents[i];
                if (mapActionEvent.Action.Type == actionType)
                {
                    return mapActionEvent;
                }
            }

            return null;
        }

        /// <summary>
        /// The event's "UnitId" parameter must hold a ServerEntityKey; it is used to look up the
        /// unit's view on the map.
        /// </summary>
        private IUnitView GetUnit(MapActionEvent visualEvent)
        {
            return MonoSingleton<MapManager>.Instance.GetMapObjectByModelId<IUnitView>((ServerEntityKey)visualEvent.Action.Params["UnitId"]);
        }

        /// <summary>
        /// Same lookup as GetUnit, but reads the event's "EnemyId" parameter and expects an
        /// IDestructibleView.
        /// </summary>
        private IDestructibleView GetEnemy(MapActionEvent visualEvent)
        {
            return MonoSingleton<MapManager>.Instance.GetMapObjectByModelId<IDestructibleView>((ServerEntityKey)visualEvent.Action.Params["EnemyId"]);
        }

        /// <summary>
        /// Adds one cancellable close-up that sits between the attacking unit and its target,
        /// starting when the first UnitAttack event's first animation starts.
        /// </summary>
        private void CreateUnitAttackAction(List<CameraAction> cameraActions, MapActionEvent visualEvent, List<MapActionEvent> visualEvents, bool isActionCameraOff)
        {
            // IndexOf finds the first matching entry, so the following event is looked up from
            // that position.
            int unitAttackActionIndex = visualEvents.IndexOf(visualEvent);
            if (!isActionCameraOff && unitAttackActionIndex != visualEvents.Count - 1)
            {
                MapActionEvent nextVisualEvent = visualEvents[unitAttackActionIndex + 1];
                // With the action camera on, an attack that is directly followed by EnemyDestroyed
                // gets no close-up here; CreateEnemyDestroyedAction frames that kill instead.
                if (nextVisualEvent.Action.Type == ActionType.EnemyDestroyed)
                {
                    return;
                }
            }

            // The close-up always takes its timing and enemy from the first UnitAttack event in
            // the list, even when this event is a later attack.
            MapActionEvent closeupVisualEvent = FindActionEvent(visualEvents, ActionType.UnitAttack);
            if (closeupVisualEvent == null)
            {
                return;
            }

            if (closeupVisualEvent.Animations.Count == 0)
            {
                return;
            }

            IUnitView unitView = GetUnit(visualEvent);
            IDestructibleView enemyView = GetEnemy(closeupVisualEvent);

            // The midpoint is computed now, not when the action plays, so the camera aims where
            // both were at build time. Example: unit at (0,0,0) and enemy at (4,0,2) give (2,0,1).
            Vector3 targetPoint = (unitView.Object.transform.position + enemyView.Object.transform.position) / 2;
            AnimationControl ac = closeupVisualEvent.Animations[0];
            Action targetCameraSetup = () =>
            {
                SingleCameraTarget cameraTarget = new SingleCameraTarget(targetPoint);
                FollowingCameraRig cameraRig = new FollowingCameraRig(2.5f);
                cameraRig.SetTarget(cameraTarget);
                MonoSingleton<CameraManager>.Instance.SetActionCameraRig(cameraRig);
            };

            cameraActions.Add(new CameraAction(ac.TimeToStart, targetCameraSetup, true));
        }

        /// <summary>
        /// Adds one cancellable action per animation of the move, each making the camera follow the
        /// unit's live transform from that animation's start.
        /// </summary>
        private void CreateUnitMoveAction(List<CameraAction> cameraActions, MapActionEvent visualEvent, bool isActionCameraOff)
        {
            IUnitView unitView = GetUnit(visualEvent);
            for (int i = 0; i < visualEvent.Animations.Count; i++)
            {
                AnimationControl ac = visualEvent.Animations[i];

                Action targetCameraSetup = () =>
                {
                    SingleCameraTarget cameraTarget = new SingleCameraTarget(unitView.Object.transform);
                    FollowingCameraRig cameraRig = new FollowingCameraRig(-1f);
                    cameraRig.SetTarget(cameraTarget);
                    MonoSingleton<CameraManager>.Instance.SetActionCameraRig(cameraRig);
                };

                cameraActions.Add(new CameraAction(ac.TimeToStart, targetCameraSetup, true));
            }
        }

        /// <summary>
        /// Frames the destroyed unit together with the enemy whose attack or reaction animation
        /// ends last. The framing starts timeToAdapt seconds before that end and is not
        /// cancellable. The action rig is then cleared when the destruction animation starts.
        /// </summary>
        private void CreateUnitDestroyedAction(
            List<CameraAction> cameraActions, MapActionEvent visualEvent, List<MapActionEvent> visualEvents, bool isActionCameraOff)
        {
            if (isActionCameraOff)
            {
                return;
            }

            MapActionEvent enemyAttackVisualEvent = null;
            float enemyAttackEndTime = 0;
            for (int i = 0; i < visualEvents.Count; i++)
            {
                MapActionEvent mapActionEvent = visualEvents[i];
                // EnemyReaction events count the same as EnemyAttack events when looking for the
                // last enemy animation to finish.
                if (mapActionEvent.Action.Type == ActionType.EnemyAttack
                    || mapActionEvent.Action.Type == ActionType.EnemyReaction)
                {
                    foreach (AnimationControl animationControl in mapActionEvent.Animations)
                    {
                        // End time is start plus duration. Example: animations ending at 1.2 and
                        // 2.0 select the 2.0 one; on an exact tie the earlier one is kept.
                        float endTime = animationControl.TimeToStart + animationControl.Animation.TotalDuration;
                        if (enemyAttackVisualEvent == null)
                        {
                            enemyAttackVisualEvent = mapActionEvent;
                            enemyAttackEndTime = endTime;
                        }
                        else if (enemyAttackEndTime < endTime)
                        {
                            enemyAttackVisualEvent = mapActionEvent;
                            enemyAttackEndTime = endTime;
                        }
                    }
                }
            }

            // Without any enemy animation, no camera action is added for this event, including the
            // rig reset.
            if (enemyAttackVisualEvent == null)
            {
                return;
            }

            IUnitView unitView = GetUnit(visualEvent);
            IDestructibleView enemyWeaponView = GetEnemy(enemyAttackVisualEvent);
            if (enemyAttackVisualEvent.Animations.Count > 0)
            {
                ActionCameraConfiguration.ActionCameraRigConfig cameraRigConfig = MonoSingleton<CameraManager>.Instance.ActionCameraConfiguration.ActionCameraRigConfiguration;
                Action targetCameraSetup = () =>
                {
                    MultiCameraTarget cameraTarget = new MultiCameraTarget(unitView.Object.transform, new Transform[]
                    {
                        enemyWeaponView.Object.transform
                    });
                    ActionCameraRig cameraRig = new ActionCameraRig();
                    cameraRig.SetTarget(cameraTarget);
                    MonoSingleton<CameraManager>.Instance.SetActionCameraRig(cameraRig);
                };

                // Subtracting timeToAdapt can make the start negative; CreateAnimations then
                // shifts the whole timeline forward.
                cameraActions.Add(new CameraAction(enemyAttackEndTime - cameraRigConfig.timeToAdapt, targetCameraSetup));
            }

            // Requires the destroyed event to have at least one animation, because index 0 is read
            // without a check.
            cameraActions.Add(new CameraAction(visualEvent.Animations[0].TimeToStart, () => MonoSingleton<CameraManager>.Instance.SetActionCameraRig(null)));
        }

        /// <summary>
        /// Frames the attacking unit from the first UnitAttack event together with the destroyed
        /// enemy. It starts timeToAdapt seconds before that attack's first animation and ends with
        /// a rig reset when the destruction animation starts. Example: attack at 0.2 with
        /// timeToAdapt 0.5 gives -0.3.
        /// </summary>
        private void CreateEnemyDestroyedAction(List<CameraAction> cameraActions, MapActionEvent visualEvent,
            List<MapActionEvent> visualEvents, bool isActionCameraOff)
        {
            if (isActionCameraOff)
            {
                return;
            }

            // With no UnitAttack event in the batch, the kill gets no camera actions at all.
            MapActionEvent attackVisualEvent = FindActionEvent(visualEvents, ActionType.UnitAttack);
            if (attackVisualEvent == null)
            {
                return;
            }

            IUnitView unitView = GetUnit(attackVisualEvent);
            IDestructibleView enemyView = GetEnemy(visualEvent);

            if (attackVisualEvent.Animations.Count > 0)
            {
                AnimationControl ac = attackVisualEvent.Animations[0];
                ActionCameraConfiguration.ActionCameraRigConfig cameraRigConfig = MonoSingleton<CameraManager>.Instance.ActionCameraConfiguration.ActionCameraRigConfiguration;

                Action targetCameraSetup = () =>
                {
                    MultiCameraTarget cameraTarget = new MultiCameraTarget(unitView.Object.transform, new Transform[]
                    {
                        enemyView.Object.transform
                    });
                    ActionCameraRig cameraRig = new ActionCameraRig();
                    cameraRig.SetTarget(cameraTarget);
                    MonoSingleton<CameraManager>.Instance.SetActionCameraRig(cameraRig);
                };

                cameraActions.Add(new CameraAction(ac.TimeToStart - cameraRigConfig.timeToAdapt, targetCameraSetup));
            }

            // As in CreateUnitDestroyedAction, the destroyed event must have an animation at index
            // 0.
            cameraActions.Add(new CameraAction(visualEvent.Animations[0].TimeToStart, () => MonoSingleton<CameraManager>.Instance.SetActionCameraRig(null)));
        }

        /// <summary>
        /// Adds a cancellable shot aimed at a fixed world point, timed by the first AirStrikeAttack
        /// event's first animation.
        /// </summary>
        private void CreateAirStrikeAttackAction(List<CameraAction> cameraActions, MapActionEvent visualEvent, List<MapActionEvent> visualEvents, bool isActionCameraOff)
        {
            MapActionEvent closeupVisualEvent = FindActionEvent(visualEvents, ActionType.AirStrikeAttack);
            if (closeupVisualEvent == null)
            {
                return;
            }

            if (closeupVisualEvent.Animations.Count > 0)
            {
                AnimationControl ac = closeupVisualEvent.Animations[0];

                // The grid cell comes from this event's "SupportToolPosition" parameter and is
                // turned into a world position once, when the action is built.
                GridIndex targetPosition = (GridIndex)visualEvent.Action.Params["SupportToolPosition"];
                Vector3 targetPoint = MapViewUtils.GetWorldPosition(MonoSingleton<MapManager>.Instance.MapView, targetPosition);

                Action targetCameraSetup = () =>
                {
                    SingleCameraTarget cameraTarget = new SingleCameraTarget(targetPoint);
                    FollowingCameraRig cameraRig = new FollowingCameraRig(-1f);
                    cameraRig.SetTarget(cameraTarget);
                    MonoSingleton<CameraManager>.Instance.SetActionCameraRig(cameraRig);
                };

                cameraActions.Add(new CameraAction(ac.TimeToStart, targetCameraSetup, true));
            }
        }

        /// <summary>
        /// Several actions can fire in one call when a large deltaTime passes more than one start
        /// time; they play in queue order.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (IsPlaying)
            {
                elapsedTime += deltaTime;
                if (actionsToPlay.Count > 0)
                {
                    CameraAction currentAction = actionsToPlay.Peek();
                    while (currentAction != null && currentAction.TimeToStart <= elapsedTime)
                    {
                        // Play runs before Dequeue, so the action stays at the front of the queue
                        // until its callback returns.
                        currentAction.Play();
                        currentPlayingCameraAction = actionsToPlay.Dequeue();

                        if (actionsToPlay.Count > 0)
                        {
                            currentAction = actionsToPlay.Peek();
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                // Both conditions are needed: the sequence can outlast its last camera action, and
                // actions can remain queued after TotalTime.
                if (elapsedTime >= TotalTime && actionsToPlay.Count == 0)
                {
                    currentPlayingCameraAction = null;
                    IsPlaying = false;
                }
            }
        }

        /// <summary>
        /// One timed camera change. TimeToStart is settable so CreateAnimations can shift it after
        /// the action is built.
        /// </summary>
        private class CameraAction
        {
            public float TimeToStart { get; set; }
            public bool CanBeCancelled { get; private set; }

            private readonly Action onPlayAction;

            /// <summary>
            /// Actions are not cancellable unless the caller passes true; the framing shots and rig
            /// resets rely on that default.
            /// </summary>
            public CameraAction(float timeToStart, Action onPlayAction, bool canBeCanceled = false)
            {
                TimeToStart = timeToStart;
                this.onPlayAction = onPlayAction;
                CanBeCancelled = canBeCanceled;
            }

            public void Play()
            {
                onPlayAction();
            }
        }
    }
}
