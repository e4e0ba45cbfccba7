/*
 * Turns a list of logic actions into one timeline of map animations and plays it frame by frame.
 * CreateAnimations resets the timeline and passes each action to CreateAnimation, which shifts
 * that action's animations so they start once everything built before them has finished. It then
 * sorts them into a start-time queue and sets IsPlaying. Update moves animations from the queue
 * into the playing list when their time comes, updates them and retires them, and ends playback
 * once TotalTime is reached with nothing left queued. TryStopUnitMoveAnimations and Stop cut the
 * running timeline short; they rely on movePath and unitMoveAction, which CreateAnimation records
 * from the latest unit move.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.actions.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.actions;
using com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.main.model;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.orchestrators
{
    public class MapOrchestrator
    {
        public const float DELAY_UNIT_SHOOT_AFTER_MOVE = 0.5f;

        /// <summary>
        /// End of the whole sequence, measured on the same clock as elapsedTime. CreateAnimation
        /// only ever raises it, while TryStopUnitMoveAnimations and Stop may lower it.
        /// </summary>
        public float TotalTime { get; private set; }
        /// <summary>
        /// Set by CreateAnimations and cleared by Update once the sequence has finished; Update
        /// does nothing while it is false.
        /// </summary>
        public bool IsPlaying { get; private set; }

        /// <summary>
        /// Time since the last CreateAnimations call, summed from Update's deltaTime only while
        /// playing.
        /// </summary>
        private float elapsedTime;
        /// <summary>
        /// Must stay in ascending TimeToStart order, because Update only looks at the head to
        /// decide what starts next.
        /// </summary>
        private readonly Queue<AnimationControl> animationsToPlay = new Queue<AnimationControl>();
        /// <summary>
        /// Animations that have been started and whose start time plus duration has not yet passed.
        /// </summary>
        private readonly List<AnimationControl> animationsPlaying = new List<AnimationControl>();

        /// <summary>
        /// Path of the most recent UnitMove action. Attack and destroy animations built after it
        /// receive this path, and the stop logic reads its points.
        /// </summary>
        private GridIndex[] movePath;
        /// <summary>
        /// Most recent UnitMove action; the stop move copies its UnitId and UnitType.
        /// CreateAnimations does not clear it.
        /// </summary>
        private LogicActionModel unitMoveAction;

        private IMapView mapView;

        /// <summary>
        /// First UnitMoveAnimation in the playing list, or null if no move is running right now.
        /// </summary>
        private UnitMoveAnimation CurrentMoveAnimation
        {
            get
            {
                for (int i = 0; i < animationsPlaying.Count; i++)
                {
                    AnimationControl control = animationsPlaying[i];
                    if (control.Animation is UnitMoveAnimation)
                    {
                        return control.Animation as UnitMoveAnimation;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns false, with position (-1,-1) and index -1, when the move can no longer be
        /// cancelled. It returns true without changing the timeline when a move is only queued and
        /// not yet playing.
        /// </summary>
        public bool TryStopUnitMoveAnimations(out GridIndex position, out int lastMovePathIndex, bool isActionCameraOff)
        {
            position = new GridIndex(-1, -1);
            lastMovePathIndex = -1;

            if (!CanCancelMoveAnimation())
            {
                // probably maneuver animation already started and we can't cancel it
                return false;
            }

            List<MapActionEvent> visualEvents = new List<MapActionEvent>();
            UnitMoveAnimation currentUnitMoveAnimation = CurrentMoveAnimation;
            if (currentUnitMoveAnimation != null)
            {
                UnitMoveAnimation moveAnimToStopMove = CreateMoveStopAdjustmentAnim(currentUnitMoveAnimation, visualEvents, out position, out lastMovePathIndex, isActionCameraOff);
                if (moveAnimToStopMove != null)
                {
                    // we need to add the stop move animation to the animationToPlay at the appropriate index in the queue
                    // so, we extract the remaining animations from the queue to enqueue them later again after the stop move animation
                    AnimationControl[] remainingAnimToPlay = animationsToPlay.ToArray();
                    animationsToPlay.Clear();
                    // The stop move starts at the current elapsedTime, so the next Update plays it
                    // at once. Queuing it first keeps the queue sorted, since anything still
                    // queued starts later than anything already started.
                    animationsToPlay.Enqueue(new AnimationControl { Animation = moveAnimToStopMove, TimeToStart = elapsedTime });
                    // The sequence now ends when the stop move or the last kept animation ends;
                    // dropped actions no longer extend it.
                    TotalTime = elapsedTime + moveAnimToStopMove.TotalDuration;
                    for (int i = 0; i < remainingAnimToPlay.Length; i++)
                    {
                        AnimationControl animationControl = remainingAnimToPlay[i];
                        // Keeps only animations tied to path points the unit still reaches. For
                        // example, with lastMovePathIndex 3, an animation marked with index 4 is
                        // dropped.
                        if (animationControl.MovePathIndex <= lastMovePathIndex)
                        {
                            animationsToPlay.Enqueue(animationControl);
                            TotalTime = Mathf.Max(TotalTime, animationControl.TimeToStart + animationControl.Animation.TotalDuration);
                        }
                    }

                    // The old move is halted but stays in the playing list until its time runs out
                    // or the sequence ends.
                    currentUnitMoveAnimation.Stop();
                }
                else
                {
                    // stop all animations
                    // this case means the unit has no shooting after the move, we just stop this anim
                    animationsToPlay.Clear();
                    // With the queue empty and TotalTime equal to elapsedTime, the next Update
                    // ends playback and stops every playing animation. The outputs keep
                    // movePath[0] and -1.
                    TotalTime = elapsedTime;
                }
            }
            return true;
        }

        /// <summary>
        /// With no move playing, cancelling is allowed only if a move is still waiting in the
        /// queue.
        /// </summary>
        private bool CanCancelMoveAnimation()
        {
            UnitMoveAnimation currentUnitMoveAnimation = CurrentMoveAnimation;

            if (currentUnitMoveAnimation == null)
            {
                AnimationControl[] remainingAnimToPlay = animationsToPlay.ToArray();
                for (int i = 0; i < remainingAnimToPlay.Length; i++)
                {
                    if (remainingAnimToPlay[i].Animation is UnitMoveAnimation)
                    {
                        // we had move animation, but it is not currently played
                        return true;
                    }
                }
                return false;
            }

            float stopTime = currentUnitMoveAnimation.CurrentPercent;
            // Cancelling is refused once the unit is on the last path segment. With 5 path points,
            // the limit is 1 - 1/5 = 0.8: progress 0.75 may cancel, 0.8 may not.
            float penultimateTime = 1.0f - 1.0f / currentUnitMoveAnimation.Path.Count;
            return stopTime < penultimateTime;
        }

        /// <summary>
        /// Builds a short two-point move from the unit's current cell to the next path point it
        /// reaches. It uses the same CreateAnimation path, so movePath, unitMoveAction and
        /// TotalTime are overwritten as a side effect. It returns null while the move is still
        /// preparing.
        /// </summary>
        private UnitMoveAnimation CreateMoveStopAdjustmentAnim(UnitMoveAnimation currentUnitMoveAnimation,
            List<MapActionEvent> visualEvents,
            out GridIndex endPosition,
            out int lastMovePathIndex,
            bool isActionCameraOff)
        {
            // the move animation has been preparing to move and stop new animations can't be created,
            // ServerResponse needs to be played
            endPosition = movePath[0];
            lastMovePathIndex = -1;
            if (!currentUnitMoveAnimation.IsPreparing)
            {
                GridIndex[] oldPath = movePath;
                IUnitView unitView = currentUnitMoveAnimation.Unit;

                // Grid cell under the unit's transform at this moment, which can lie between path
                // points.
                GridIndex unitCurrentPosition = MapViewUtils.GetGridPosition(mapView, unitView.Object.transform.position);
                // Progress is rounded up to a path index, and the index is never below 1, so the
                // unit never heads back to the start. For example, with 6 points and progress
                // 0.42: ceil(5 × 0.42) = ceil(2.1) = 3. CanCancelMoveAnimation keeps the index
                // within the path.
                lastMovePathIndex = Mathf.Max(1, Mathf.CeilToInt((oldPath.Length - 1) * currentUnitMoveAnimation.CurrentPercent));
                endPosition = oldPath[lastMovePathIndex];

                List<GridIndex> stopPath = new List<GridIndex>();
                stopPath.Add(unitCurrentPosition);
                stopPath.Add(endPosition);

                List<AnimationControl> animationControlList = new List<AnimationControl>();
                LogicActionModel action = new LogicActionModel { Type = ActionType.UnitMove };
                action.Params.Add("Path", stopPath);
                action.Params.Add("UnitId", (ServerEntityKey)unitMoveAction.Params["UnitId"]);
                // The stored UnitType is unboxed as int first and then cast to the enum.
                action.Params.Add("UnitType", (UnitType)(int)unitMoveAction.Params["UnitType"]);
                CreateAnimation(animationControlList, visualEvents, mapView, action, isActionCameraOff);
                
                // Only the first move animation the builder produces is used; any other controls
                // are discarded.
                for (int i = 0; i < animationControlList.Count; i++)
                {
                    AnimationControl control = animationControlList[i];
                    UnitMoveAnimation moveAnimation = control.Animation as UnitMoveAnimation;
                    if (moveAnimation != null)
                    {
                        return moveAnimation;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps only queued animations that start strictly before timeToStop and makes that time
        /// the new end. With the default 0, the next Update finds elapsedTime at or past TotalTime.
        /// Once the queue is empty, it stops everything that is playing.
        /// </summary>
        public void Stop(float timeToStop = 0)
        {
            TotalTime = timeToStop;
            AnimationControl[] remainingAnimToPlay = animationsToPlay.ToArray();
            animationsToPlay.Clear();
            for (int i = 0; i < remainingAnimToPlay.Length; i++)
            {
                AnimationControl animationControl = remainingAnimToPlay[i];
                if (animationControl.TimeToStart < timeToStop)
                {
                    animationsToPlay.Enqueue(animationControl);
                }
            }
        }

        public void Update(float deltaTime)
        {
            if (IsPlaying)
            {
                elapsedTime += deltaTime;

                //process current animations 
                if (animationsToPlay.Count > 0)
                {
                    AnimationControl animationControl = animationsToPlay.Peek();
                    // Starts every queued animation that is due in a single frame. This works
                    // because the queue is sorted and the loop stops at the first animation that
                    // is not yet due.
                    while (animationControl != null && animationControl.TimeToStart <= elapsedTime)
                    {
                        animationControl.Animation.Play();
                        animationsPlaying.Add(animationsToPlay.Dequeue());
                        if (animationsToPlay.Count > 0)
                        {
                            animationControl = animationsToPlay.Peek();

                        }
                        else
                        {
                            break;
                        }
                    }
                }

                // Iterates backwards so RemoveAt does not skip the next element.
                for (int i = animationsPlaying.Count - 1; i > -1; i--)
                {
                    // An animation is dropped once its start time plus its duration has passed. It
                    // gets a final Update in that frame before it is dropped.
                    if (elapsedTime > animationsPlaying[i].TimeToStart + animationsPlaying[i].Animation.TotalDuration)
                    {
                        animationsPlaying[i].Animation.Update(deltaTime);
                        animationsPlaying.RemoveAt(i);
                    }
                }

                // Animations started this frame get their first Update here too.
                for (int i = 0; i < animationsPlaying.Count; i++)
                {
                    animationsPlaying[i].Animation.Update(deltaTime);
                }

                // Both conditions are needed: reaching TotalTime with items still queued keeps
                // playing, and an empty queue before TotalTime waits for the running animations.
                if (elapsedTime >= TotalTime && animationsToPlay.Count == 0)
                {
                    if (animationsPlaying.Count > 0)
                    {
                        for (int i = 0; i < animationsPlaying.Count; i++)
                        {
                            AnimationControl animationControl = animationsPlaying[i];
                            animationControl.Animation.Stop();
                        }
                        animationsPlaying.Clear();
                    }
                    IsPlaying = false;
                }
            }
        }

        /// <summary>
        /// TotalTime and movePath are reset before building, so offsets start at zero and no
        /// earlier path reaches this batch's attacks. For example, if a move ends at 3.0, an attack
        /// animation with offset 0.5 and duration 1 gets start time 3.5, and TotalTime becomes 4.5.
        /// </summary>
        public List<MapActionEvent> CreateAnimations(List<LogicActionModel> actions, IMapView mapView, bool isActionCameraOff)
        {
            this.mapView = mapView;
            TotalTime = 0;
            movePath = null;
            List<AnimationControl> animationList = new List<AnimationControl>();
            List<MapActionEvent> visualEvents = new List<MapActionEvent>();
            for (int i = 0; i < actions.Count; i++)
            {
                LogicActionModel actionModel = actions[i];
                CreateAnimation(animationList, visualEvents, mapView, actionModel, isActionCameraOff);
            }
            // Builds the queue's required ascending start-time order from the absolute times set
            // in CreateAnimation.
            animationList.Sort((first, second) => first.TimeToStart > second.TimeToStart ? 1 : first.TimeToStart < second.TimeToStart ? -1 : 0);
            animationsPlaying.Clear();
            animationsToPlay.Clear();
            for (int i = 0; i < animationList.Count; i++)
            {
                AnimationControl item = animationList[i];
                animationsToPlay.Enqueue(item);
            }

            elapsedTime = 0;
            IsPlaying = true;
            return visualEvents;
        }

        /// <summary>
        /// Adds the action's animation controls to list and its events to visualEvents, then pushes
        /// TotalTime to the latest end time.
        /// </summary>
        private void CreateAnimation(List<AnimationControl> list, List<MapActionEvent> visualEvents, IMapView mapView, LogicActionModel action, bool isActionCameraOff)
        {
            List<MapActionEvent> result;

            switch (action.Type)
            {
                case ActionType.UnitMove:
                    // Recorded before the attack and destroy cases below, so those actions see the
                    // path of the move that came before them in the list.
                    unitMoveAction = action;
                    List<GridIndex> path = (List<GridIndex>) action.Params["Path"];
                    movePath = path.ToArray();
                    result = AnimationControlBuilder.CreateAnimationForUnitMove(action, mapView);
                    break;
                case ActionType.EnemyAttack:
                    result = AnimationControlBuilder.CreateAnimationsForEnemyAttack(action, mapView, movePath);
                    break;
                case ActionType.UnitAttack:
                    result = AnimationControlBuilder.CreateAnimationsForUnitAttack(action, mapView, movePath);
                    break;
                case ActionType.AirStrikeAttack:
                    result = AnimationControlBuilder.CreateAnimationsAirStrikeAttack(action, mapView, isActionCameraOff);
                    break;
                case ActionType.Reveal:
                    // Reveal produces an empty event list, so it adds no animations and leaves
                    // TotalTime as it was.
                    result = new List<MapActionEvent>();
                    break;
                case ActionType.UnitDestroyed:
                    result = AnimationControlBuilder.CreateAnimationForUnitDestroyed(action, movePath);
                    break;
                case ActionType.EnemyDestroyed:
                    result = AnimationControlBuilder.CreateAnimationForEnemyDestroyed(action, isActionCameraOff);
                    break;
                default:
                    // Unknown action types still get one placeholder animation at offset 0, so
                    // they appear in the timeline.
                    result = new List<MapActionEvent>();
                    result.Add(new MapActionEvent()
                    {
                        Action = action,
                        Animations =
                        {
                            new AnimationControl() {TimeToStart = 0, Animation = new NotImplementedAnimation(action.Type.ToString())}
                        }

                    });
                    break;
            }

            // A null result from a builder adds nothing and leaves TotalTime unchanged.
            if (result != null)
            {
                visualEvents.AddRange(result);
                for (int i = 0; i < result.Count; i++)
                {
                    MapActionEvent item = result[i];
                    for (int j = 0; j < item.Animations.Count; j++)
                    {
                        AnimationControl control = item.Animations[j];
                        // The control is shifted in place. The same object also sits in
                        // visualEvents, so the returned events carry absolute start times.
                        control.TimeToStart += TotalTime;
                        list.Add(control);
                    }
                }

                // The new total is the latest end time among this action's animations. If there
                // are none, TotalTime stays as it was.
                float newTime = TotalTime;
                for (int i = 0; i < result.Count; i++)
                {
                    MapActionEvent item = result[i];
                    for (int j = 0; j < item.Animations.Count; j++)
                    {
                        AnimationControl control = item.Animations[j];
                        if (newTime < control.TimeToStart + control.Animation.TotalDuration)
                        {
                            newTime = control.TimeToStart + control.Animation.TotalDuration;
                        }
                    }
                }
                TotalTime = newTime;
            }
        }
    }
}
