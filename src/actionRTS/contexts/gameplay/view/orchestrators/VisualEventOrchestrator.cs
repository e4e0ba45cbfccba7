/*
 * Schedules view-side callbacks on a timeline built from map action animations. CreateEvents turns
 * each MapActionEvent into zero or more timed entries according to its action type, sorts them by
 * trigger time, queues them, resets the clock and starts playback. Update then advances that clock
 * each frame and fires, in order, every queued entry whose time has come. The two Stop overloads
 * cut the queue back, either to a move path index or to a time, and reset TotalTime to match.
 * Playback ends once the clock has reached TotalTime and the queue is empty. Callbacks go to the
 * VisualEventManager singleton, and some timings read CameraManager configuration.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.model.actions.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.actions;
using com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl;
using com.elroria.actionRTS.contexts.gameplay.view.events.vo;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.view.orchestrators {
    public class VisualEventOrchestrator {
        /// <summary>
        /// Seconds since the last CreateEvents call. It advances only while IsPlaying and is
        /// compared against each entry's TimeToTrigger.
        /// </summary>
        private float elapsedTime;
        /// <summary>
        /// Holds entries in ascending TimeToTrigger order as built by CreateEvents. Update only
        /// ever inspects the head, so this order is what lets it stop at the first entry that is
        /// not yet due.
        /// </summary>
        private readonly Queue<VisualEventControl> eventsToTrigger = new Queue<VisualEventControl>();

        /// <summary>
        /// Set by CreateEvents and overwritten by either Stop overload. Update will not end
        /// playback before the clock reaches this value.
        /// </summary>
        public float TotalTime { get; private set; }
        /// <summary>
        /// Set true only by CreateEvents and set false only by Update. Neither Stop overload
        /// changes it, so a stopped timeline keeps playing until its trimmed queue drains.
        /// </summary>
        public bool IsPlaying { get; private set; }

        private class VisualEventControl {
            public VisualEventControl() {
                // An entry whose index is never assigned keeps -1, which Stop(int) retains for any
                // lastMovePathIndex of -1 or more.
                MovePathIndex = -1;
            }

            public float TimeToTrigger { get; set; }
            public Action ActionToTrigger { get; set; }
            /// <summary>
            /// The move path step the entry belongs to. Stop(int) drops entries whose step lies
            /// beyond its cut-off.
            /// </summary>
            public int MovePathIndex { get; set; }
        }

        /// <summary>
        /// Keeps only entries with MovePathIndex &lt;= lastMovePathIndex, in their queue order, and
        /// sets TotalTime to the latest kept trigger time, or 0 if none are kept. For example, with
        /// entries (t=1, idx 0), (t=2.5, idx 1) and (t=4, idx 2), a cut-off of 1 keeps the first
        /// two and sets TotalTime to 2.5.
        /// </summary>
        public void Stop(int lastMovePathIndex) {
            var totalTime = 0.0f;
            // Snapshots the queue before clearing it so the survivors can be re-enqueued in their
            // original order.
            var events = eventsToTrigger.ToArray();
            eventsToTrigger.Clear();
            foreach (var eventControl in events) {
                if (eventControl.MovePathIndex <= lastMovePathIndex) {
                    if (eventControl.TimeToTrigger > totalTime) totalTime = eventControl.TimeToTrigger;
                    eventsToTrigger.Enqueue(eventControl);
                }
            }

            TotalTime = totalTime;
        }

        /// <summary>
        /// Sets TotalTime to timeToStop and keeps only entries strictly earlier than it, so an
        /// entry due exactly at timeToStop is dropped. With the default of 0 every entry is
        /// dropped, and the next Update ends playback.
        /// </summary>
        public void Stop(float timeToStop = 0f) {
            TotalTime = timeToStop;
            var events = eventsToTrigger.ToArray();
            eventsToTrigger.Clear();
            foreach (var eventControl in events) {
                if (eventControl.TimeToTrigger < timeToStop) {
                    eventsToTrigger.Enqueue(eventControl);
                }
            }
        }

        /// <summary>
        /// Does nothing unless playing. Several entries can fire in one frame when a large
        /// deltaTime carries the clock past more than one trigger time.
        /// </summary>
        public void Update(float deltaTime) {
            if (!IsPlaying) {
                return;
            }

            elapsedTime += deltaTime;

            if (eventsToTrigger.Count > 0) {
                var eventControl = eventsToTrigger.Peek();
                // Each due entry is invoked before it is dequeued. If its callback throws, the
                // entry stays at the head and is tried again on the next Update.
                while (eventControl != null && eventControl.TimeToTrigger <= elapsedTime) {
                    eventControl.ActionToTrigger();
                    eventsToTrigger.Dequeue();

                    // Peek on an empty Queue throws InvalidOperationException, so the loop has to
                    // break once the last entry has fired.
                    if (eventsToTrigger.Count > 0) {
                        eventControl = eventsToTrigger.Peek();
                    } else {
                        break;
                    }
                }
            }

            // Both conditions are needed. An entry scheduled after TotalTime keeps playback alive
            // until it fires, and a TotalTime later than the last entry keeps it alive until the
            // clock gets there.
            if (elapsedTime >= TotalTime && eventsToTrigger.Count == 0) {
                IsPlaying = false;
            }
        }

        /// <summary>
        /// Replaces any pending queue and restarts the clock at 0. Action types not listed in the
        /// switch add no entries. UnitDestroyed and EnemyDestroyed each add a not-cancellable-state
        /// entry in addition to their own entry.
        /// </summary>
        public void CreateEvents(List<MapActionEvent> mapActionEvents, float totalTime) {
            TotalTime = totalTime;
            var events = new List<VisualEventControl>();
            for (var i = 0; i < mapActionEvents.Count; i++) {
                var mapActionEvent = mapActionEvents[i];
                switch (mapActionEvent.Action.Type) {
                    case ActionType.UnitDestroyed:
                        CreatePlayerActionChangedToNotCancellableStateEvent(events, mapActionEvent, mapActionEvents);
                        CreateUnitDestroyedEvent(events, mapActionEvent, mapActionEvents);
                        break;
                    case ActionType.EnemyDestroyed:
                        CreatePlayerActionChangedToNotCancellableStateEvent(events, mapActionEvent, mapActionEvents);
                        CreateEnemyDestroyedEvent(events, mapActionEvent);
                        break;
                    case ActionType.EnemyReaction:
                        CreateShootingEvents(events, mapActionEvent);
                        break;
                    case ActionType.UnitAttack:
                        CreateUnitAttackEvent(events, mapActionEvent);
                        break;
                    case ActionType.EnemyAttack:
                        CreateEnemyAttackEvent(events, mapActionEvent);
                        break;
                    case ActionType.Collect:
                        CreateCollectEvent(events, mapActionEvent);
                        break;
                    case ActionType.UnitMove:
                        CreateCancelMoveEventForUnitMoveAction(events, mapActionEvent, mapActionEvents);
                        break;
                    case ActionType.AirStrikeAttack:
                        CreateAirStrikeEvents(events, mapActionEvent);
                        break;
                }
            }

            // Orders entries by TimeToTrigger, which the head-only check in Update depends on.
            // List.Sort is not stable, so entries with equal times may fire in either relative
            // order.
            events.Sort((a, b) => {
                if (a.TimeToTrigger > b.TimeToTrigger)
                    return 1;
                if (a.TimeToTrigger < b.TimeToTrigger)
                    return -1;

                return 0;
            });

            eventsToTrigger.Clear();
            for (var i = 0; i < events.Count; i++) {
                var eventControl = events[i];
                eventsToTrigger.Enqueue(eventControl);
            }

            // Trigger times are offsets from this call, so the clock restarts here.
            elapsedTime = 0;
            IsPlaying = true;
        }

        /// <summary>
        /// Computes when a move stops being cancellable. For a one-step path (two points), the
        /// entry fires timeToAdapt before the move animation starts. For a longer path, it fires
        /// 1.5 steps before the end of the move. For example, with 5 points, a Duration of 4 and a
        /// TimeToStart of 1: gridMoves is 4, each step takes 1, and the trigger is 1 + (4 - 1.5) *
        /// 1 = 3.5. PrepareDuration is then added.
        /// </summary>
        private void CreateCancelMoveEventForUnitMoveAction(List<VisualEventControl> events, MapActionEvent mapActionEvent, List<MapActionEvent> mapActionEvents) {
            float timeToTrigger;
            // Params["Path"] must hold a List<GridIndex>, or the cast throws. Animations must also
            // be non-empty, because index 0 is read without a check.
            var path = (List<GridIndex>)mapActionEvent.Action.Params["Path"];

            var animationControl = mapActionEvent.Animations[0];
            if (path.Count == 2) {
                var timeToStart = animationControl.TimeToStart;
                var timeToAdapt = MonoSingleton<CameraManager>.Instance.ActionCameraConfiguration.ActionCameraRigConfiguration.timeToAdapt;
                timeToTrigger = timeToStart - timeToAdapt;
            } else {
                var totalMoveDuration = animationControl.Animation.Duration;
                //after all, even diagonal it is abstract in-grid moves. it is just so we move up to 1 unit
                var abstractGridMoves = path.Count;
                var gridMoves = abstractGridMoves - 1;
                //time from start to end of one single abstract in-grid move is the same for all the tile moves
                float timeForOneGridMove = totalMoveDuration / gridMoves;
                //action should be canceled right before reaching the last tile - so we canceled queued ones during the current move
                var amountOfTilesToCancelFromLast = 1.5f;
                //see, here we multiply not with path count, not abstract moves, but with in-grid moves, cause we also get rid of diagonal moves that take twice longer than straight ones
                timeToTrigger = animationControl.TimeToStart + (gridMoves - amountOfTilesToCancelFromLast) * timeForOneGridMove;
            }

            // Applied in both branches, so the prepare phase shifts both kinds of trigger time.
            timeToTrigger += animationControl.Animation.PrepareDuration;

            Action actionToTrigger = () => {
                // IsAutoAttacking is read when the entry fires, not when it is built, so it
                // reflects the map state at that moment.
                if (!MonoSingleton<MapManager>.Instance.IsAutoAttacking)
                    MonoSingleton<VisualEventManager>.Instance.OnPlayerActionChangedToNotCancellableState();
            };
            // MovePathIndex is the last path index, so Stop(int) keeps this entry only when the
            // cut-off reaches the final step.
            events.Add(new VisualEventControl {
                TimeToTrigger = timeToTrigger,
                ActionToTrigger = actionToTrigger,
                MovePathIndex = path.Count - 1
            });
        }

        /// <summary>
        /// Pairs the i-th animation with the i-th shot, using ProjectileAnimation entries if any
        /// exist and otherwise ShootAnimation entries. Surplus animations or shots are ignored; for
        /// example, 3 projectiles and 2 shots give 2 entries. Each entry fires when its animation
        /// ends (TimeToStart + TotalDuration) and reports the enemy as shooter and the unit as
        /// target.
        /// </summary>
        private void CreateShootingEvents(List<VisualEventControl> events, MapActionEvent mapActionEvent) {
            var shotsInfo = (List<ShotInfoVO>)mapActionEvent.Action.Params["ShotInfo"];
            var animations = new List<AnimationControl>();
            for (var i = 0; i < mapActionEvent.Animations.Count; i++) {
                var animation = mapActionEvent.Animations[i].Animation as ProjectileAnimation;
                if (animation != null) {
                    animations.Add(mapActionEvent.Animations[i]);
                }
            }

            if (animations.Count == 0) {
                for (var i = 0; i < mapActionEvent.Animations.Count; i++) {
                    var animation = mapActionEvent.Animations[i].Animation as ShootAnimation;
                    if (animation != null) {
                        animations.Add(mapActionEvent.Animations[i]);
                    }
                }
            }

            for (var i = 0; i < animations.Count && i < shotsInfo.Count; i++) {
                var timeToTrigger = (animations[i].TimeToStart + animations[i].Animation.TotalDuration);
                // These locals are declared inside the loop body, so each lambda captures its own
                // shot's values.
                var unitID = (ServerEntityKey)mapActionEvent.Action.Params["UnitId"];
                var enemyID = (ServerEntityKey)mapActionEvent.Action.Params["EnemyId"];
                var healthTaken = shotsInfo[i].DamageAmount;
                var bonusAmount = shotsInfo[i].BonusDamageAmount;
                var willKill = shotsInfo[i].TargetDestroyed;
                Action actionToTrigger = () => {
                    var damageInfo = new DamageEventVO {
                        TargetId = unitID,
                        ShooterId = enemyID,
                        Damage = healthTaken,
                        BonusDamage = bonusAmount,
                        TargetKilled = willKill
                    };
                    MonoSingleton<VisualEventManager>.Instance.OnUnitDamage(damageInfo);
                };
                events.Add(new VisualEventControl {
                    TimeToTrigger = timeToTrigger,
                    ActionToTrigger = actionToTrigger,
                    MovePathIndex = animations[i].MovePathIndex
                });
            }
        }

        /// <summary>
        /// Fires once the first animation's prepare phase is over. No entry is added when there are
        /// no animations.
        /// </summary>
        private void CreateUnitDestroyedEvent(List<VisualEventControl> events, MapActionEvent mapActionEvent, List<MapActionEvent> mapActionEvents) {
            if (mapActionEvent.Animations.Count > 0) {
                var timeToTrigger = (mapActionEvent.Animations[0].TimeToStart + mapActionEvent.Animations[0].Animation.PrepareDuration);
                var unitID = (ServerEntityKey)mapActionEvent.Action.Params["UnitId"];
                var position = (GridIndex)mapActionEvent.Action.Params["UnitPosition"];
                Action actionToTrigger = () => {
                    MonoSingleton<VisualEventManager>.Instance.OnUnitDestroyed(unitID, position);
                };
                events.Add(new VisualEventControl {
                    TimeToTrigger = timeToTrigger,
                    ActionToTrigger = actionToTrigger,
                    MovePathIndex = mapActionEvent.Animations[0].MovePathIndex
                });
            }
        }

        /// <summary>
        /// Looks through the animations of every EnemyAttack, EnemyReaction and UnitAttack event in
        /// the batch for one to anchor on, then schedules the not-cancellable callback timeToAdapt
        /// before that animation starts. No entry is added when this event has no animations, or
        /// when the batch has no attack animations at all.
        /// </summary>
        private void CreatePlayerActionChangedToNotCancellableStateEvent(List<VisualEventControl> events, MapActionEvent mapActionEvent, List<MapActionEvent> mapActionEvents) {
            if (mapActionEvent.Animations.Count > 0) {
                var actionTimeToStart = mapActionEvent.Animations[0].TimeToStart;
                //find closest attack animation by time before player actions time to start
                AnimationControl closestEnemyAttackAnimation = null;
                for (var i = 0; i < mapActionEvents.Count; i++) {
                    var action = mapActionEvents[i];
                    if (action.Action.Type != ActionType.EnemyAttack && action.Action.Type != ActionType.EnemyReaction && action.Action.Type != ActionType.UnitAttack)
                        continue;

                    for (var j = 0; j < action.Animations.Count; j++) {
                        var anim = action.Animations[j];
                        // The first candidate visited is taken unconditionally. Later candidates
                        // replace it only if they start before actionTimeToStart and after the
                        // current pick.
                        if (closestEnemyAttackAnimation == null ||
                            anim.TimeToStart < actionTimeToStart && anim.TimeToStart > closestEnemyAttackAnimation.TimeToStart) {
                            closestEnemyAttackAnimation = anim;
                        }
                    }
                }

                if (closestEnemyAttackAnimation != null) {
                    //add time to adjust before enemy attack, so we have time to back up
                    Action actionToTrigger = () => {
                        MonoSingleton<VisualEventManager>.Instance.OnPlayerActionChangedToNotCancellableState();
                    };
                    var timeToAdapt = MonoSingleton<CameraManager>.Instance.ActionCameraConfiguration.ActionCameraRigConfiguration.timeToAdapt;
                    var timeToTrigger = closestEnemyAttackAnimation.TimeToStart - timeToAdapt;
                    events.Add(new VisualEventControl {
                        TimeToTrigger = timeToTrigger,
                        ActionToTrigger = actionToTrigger,
                        MovePathIndex = closestEnemyAttackAnimation.MovePathIndex
                    });
                }
            }
        }

        /// <summary>
        /// Fires when the first animation ends and reports damage to the enemy, with the unit as
        /// shooter. Only shotsInfo[0] is used, and it is indexed when the entry fires, not when it
        /// is built.
        /// </summary>
        private void CreateUnitAttackEvent(List<VisualEventControl> events, MapActionEvent mapActionEvent) {
            if (mapActionEvent.Animations.Count > 0) {
                var timeToTrigger = (mapActionEvent.Animations[0].TimeToStart + mapActionEvent.Animations[0].Animation.TotalDuration);
                var unitID = (ServerEntityKey)mapActionEvent.Action.Params["UnitId"];
                var enemyID = (ServerEntityKey)mapActionEvent.Action.Params["EnemyId"];
                var shotsInfo = (List<ShotInfoVO>)mapActionEvent.Action.Params["ShotInfo"];
                Action actionToTrigger = () => {
                    var damageInfo = new DamageEventVO {
                        TargetId = enemyID,
                        ShooterId = unitID,
                        Damage = shotsInfo[0].DamageAmount,
                        BonusDamage = shotsInfo[0].BonusDamageAmount,
                        TargetKilled = shotsInfo[0].TargetDestroyed
                    };

                    MonoSingleton<VisualEventManager>.Instance.OnEnemyDamage(damageInfo);
                };
                events.Add(new VisualEventControl {
                    TimeToTrigger = timeToTrigger,
                    ActionToTrigger = actionToTrigger,
                    MovePathIndex = mapActionEvent.Animations[0].MovePathIndex
                });
            }
        }

        /// <summary>
        /// Adds at most one entry: the first ProjectileAnimation, or failing that the first
        /// ShootAnimation, timed to when it ends. Only the first shot's data is reported, with the
        /// enemy as shooter and the unit as target.
        /// </summary>
        private void CreateEnemyAttackEvent(List<VisualEventControl> events, MapActionEvent mapActionEvent) {
            if (mapActionEvent == null || mapActionEvent.Animations.Count == 0) {
                return;
            }

            var enemyID = (ServerEntityKey)mapActionEvent.Action.Params["EnemyId"];
            var unitID = (ServerEntityKey)mapActionEvent.Action.Params["UnitId"];
            var shotsInfo = (List<ShotInfoVO>)mapActionEvent.Action.Params["ShotInfo"];

            AnimationControl animationControl = null;
            for (int i = 0; i < mapActionEvent.Animations.Count && animationControl == null; i++) {
                var animation = mapActionEvent.Animations[i].Animation as ProjectileAnimation;
                if (animation != null) {
                    animationControl = mapActionEvent.Animations[i];
                }
            }

            if (animationControl == null) {
                for (int i = 0; i < mapActionEvent.Animations.Count && animationControl == null; i++) {
                    var animation = mapActionEvent.Animations[i].Animation as ShootAnimation;
                    if (animation != null) {
                        animationControl = mapActionEvent.Animations[i];
                    }
                }
            }

            if (animationControl != null) {
                var timeToTrigger = (animationControl.TimeToStart + animationControl.Animation.TotalDuration);
                Action actionToTrigger = () => {
                    var damageInfo = new DamageEventVO {
                        TargetId = unitID,
                        ShooterId = enemyID,
                        Damage = shotsInfo[0].DamageAmount,
                        BonusDamage = shotsInfo[0].BonusDamageAmount,
                        TargetKilled = shotsInfo[0].TargetDestroyed
                    };

                    MonoSingleton<VisualEventManager>.Instance.OnUnitDamage(damageInfo);
                };
                events.Add(new VisualEventControl {
                    TimeToTrigger = timeToTrigger,
                    ActionToTrigger = actionToTrigger,
                    MovePathIndex = animationControl.MovePathIndex
                });
            }
        }

        /// <summary>
        /// Fires at the start of the first animation. There is no empty check, so the event must
        /// have at least one animation.
        /// </summary>
        private void CreateCollectEvent(List<VisualEventControl> events, MapActionEvent mapActionEvent) {
            var unitID = (ServerEntityKey)mapActionEvent.Action.Params["UnitId"];
            var collectibleID = (ServerEntityKey)mapActionEvent.Action.Params["CollectableId"];
            var collectOnTile = (GridIndex)mapActionEvent.Action.Params["CollectOnTile"];
            Action actionToTrigger = () => {
                MonoSingleton<VisualEventManager>.Instance.OnCollect(unitID, collectibleID, collectOnTile);
            };
            events.Add(new VisualEventControl {
                TimeToTrigger = mapActionEvent.Animations[0].TimeToStart,
                ActionToTrigger = actionToTrigger,
                MovePathIndex = mapActionEvent.Animations[0].MovePathIndex
            });
        }

        /// <summary>
        /// Fires at the start of the first animation, plus one eighth of its Duration when the
        /// enemy is not an HQ. For example, a TimeToStart of 1 and a Duration of 2 give 1.25 for a
        /// non-HQ enemy and 1 for an HQ.
        /// </summary>
        private void CreateEnemyDestroyedEvent(List<VisualEventControl> events, MapActionEvent mapActionEvent) {
            var enemyIsHq = (bool)mapActionEvent.Action.Params["EnemyIsHq"];
            var enemyId = (ServerEntityKey)mapActionEvent.Action.Params["EnemyId"];
            var enemyPosition = (GridIndex)mapActionEvent.Action.Params["EnemyPosition"];
            var rewardsList = (RewardVO[])mapActionEvent.Action.Params["RewardsInfoList"];
            Action actionToTrigger = () => {
                MonoSingleton<VisualEventManager>.Instance.OnEnemyDestroyed(enemyId, enemyPosition, rewardsList);
            };
            var timeToTrigger = mapActionEvent.Animations[0].TimeToStart;
            if (!enemyIsHq)
                timeToTrigger += mapActionEvent.Animations[0].Animation.Duration / 8;
            events.Add(new VisualEventControl {
                ActionToTrigger = actionToTrigger,
                TimeToTrigger = timeToTrigger,
                MovePathIndex = mapActionEvent.Animations[0].MovePathIndex
            });
        }

        /// <summary>
        /// Adds one entry per hit in the damage list. All of them fire together when the first
        /// animation ends and share its MovePathIndex.
        /// </summary>
        private void CreateAirStrikeEvents(List<VisualEventControl> events, MapActionEvent mapActionEvent) {
            if (mapActionEvent.Animations.Count > 0) {
                var timeToTrigger = (mapActionEvent.Animations[0].TimeToStart + mapActionEvent.Animations[0].Animation.TotalDuration);
                var supportToolHitList = (List<SupportToolDamageInfoVO>)mapActionEvent.Action.Params["SupportToolDamageListInfo"];
                for (var i = 0; i < supportToolHitList.Count; i++) {
                    // A for-loop variable is shared across iterations, so without this copy every
                    // lambda would read the final i, which is past the end of the list.
                    var i1 = i;
                    Action actionToTrigger = () => {
                        MonoSingleton<VisualEventManager>.Instance.OnEnemyDamagedBySupportTool(supportToolHitList[i1].TargetId,
                            supportToolHitList[i1].DamageAmount, supportToolHitList[i1].TargetDestroyed);
                    };
                    events.Add(new VisualEventControl {
                        TimeToTrigger = timeToTrigger,
                        ActionToTrigger = actionToTrigger,
                        MovePathIndex = mapActionEvent.Animations[0].MovePathIndex
                    });
                }
            }
        }
    }
}
