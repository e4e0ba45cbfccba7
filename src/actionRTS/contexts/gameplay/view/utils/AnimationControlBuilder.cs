/*
 * Turns logic actions from the game model into timed animation schedules for the map view. Each
 * public builder reads entity keys and values from the action's Params, looks up the matching
 * views through MapManager.Instance and returns MapActionEvent objects. Each event pairs an action
 * with AnimationControl entries: an animation, a start time in seconds and a move-path index.
 * Private helpers create aim, shoot and projectile controls, spreading shots evenly between a
 * start and an end time and starting each one early by its prepare time so the visible effect
 * lands on schedule. For unit moves, enemy reactions and pickups are timed against the move
 * animation's timeline, then everything is shifted so no start time is negative.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.actions.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.actions;
using com.elroria.actionRTS.contexts.gameplay.view.actions.animations;
using com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.view.views;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.contexts.main.model;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.utils
{
   
   /// <summary>
   /// Stateless helper class; every start time it produces is relative to the start of the event
   /// that holds it.
   /// </summary>
   public static class AnimationControlBuilder
   {
      /// <summary>
      /// Builds one event for a unit attacking an enemy. Units with a Projectile get a timed aim,
      /// shoot and projectile sequence; units without one get an attack that faces the enemy from
      /// the last move-path tile.
      /// </summary>
      public static List<MapActionEvent> CreateAnimationsForUnitAttack(LogicActionModel action, IMapView mapView, GridIndex[] movePath)
      {
         List<MapActionEvent> listOfMapActions = new List<MapActionEvent>();
         MapActionEvent unitAttackMapAction = new MapActionEvent
         {
                Action = action
         };
         listOfMapActions.Add(unitAttackMapAction);
         
         // Params must hold ServerEntityKey values under "UnitId" and "EnemyId", otherwise the
         // cast throws.
         IUnitView unit = MapManager.Instance.GetMapObjectByModelId<IUnitView>(((ServerEntityKey) action.Params["UnitId"]));
         IDestructibleView enemy = MapManager.Instance.GetMapObjectByModelId<IDestructibleView>((ServerEntityKey) action.Params["EnemyId"]);
         float duration = 0f;

         if (unit.Projectile != null)
         {            
            List<AnimationControl> aimAnimationControl = new List<AnimationControl>();
            // The aiming time is computed for UnitType.Land and passed below as the delay, so the
            // shot and projectile wait until aiming ends.
            float aimDuration = unit.GetAimingDuration(enemy.AimPoint.position, UnitType.Land);
            // This is a single shot with startTime and endTime both 0, so the spacing is 0 and the
            // shot starts at aimDuration minus its prepare time. Because shouldScale is true, a
            // negative start is instead sped up to start at 0.
            List<AnimationControl> shootAnimationsControl = CreateShootAnimations(unit, enemy, 0, 0f, 0f, 1, true, new List<int> { -1 }, aimDuration);

            if (shootAnimationsControl != null && shootAnimationsControl.Count == 1)
            {
               // No move animation is passed, so the projectile is not pulled earlier by its
               // flight time; it starts at aimDuration and spawns over the last movePath tile when
               // a path is given, or else at the enemy's aim point.
               aimAnimationControl = CreateProjectileAnimations(unit, enemy, 0, mapView, null, movePath, 0f, 0f, 1, true, new List<int> { -1 }, aimDuration);

               // The attack animation spans aiming plus the whole shot, e.g. 0.4s aim and a 1.2s
               // shot give 1.6s.
               duration = aimDuration + shootAnimationsControl[0].Animation.TotalDuration;
            }

            // duration stays 0 unless exactly one shoot control was built.
            IActionAnimation attackAnimation = new UnitAttackAnimation(unit, enemy, duration);
            unitAttackMapAction.Animations.Add(new AnimationControl{Animation = attackAnimation, TimeToStart = 0f, MovePathIndex = -1});

            if (shootAnimationsControl != null && aimAnimationControl != null)
            {
                unitAttackMapAction.Animations.AddRange(shootAnimationsControl);
                unitAttackMapAction.Animations.AddRange(aimAnimationControl);
            }
         }
         else
         {
            IActionAnimation attackAnimation;

            // With fewer than two tiles there is no last step to take a facing from, so the attack
            // plays in place with zero duration.
            if (movePath == null || movePath.Length < 2)
            {
               attackAnimation = new UnitAttackAnimation(unit, enemy, 0f);
            }
            else
            {
               GridIndex lastGridIndex = movePath[movePath.Length - 1];
               GridIndex preLastGridIndex = movePath[movePath.Length - 2];

               // The facing comes from the last step: a higher row gives 0, a lower row gives 180,
               // a lower column on the same row gives 270, and anything else gives 90. For
               // example, (2,3) to (3,3) gives 0 and (3,4) to (3,3) gives 270.
               float angle = lastGridIndex.Row > preLastGridIndex.Row ? 0 :
                  lastGridIndex.Row < preLastGridIndex.Row ? 180 :
                  lastGridIndex.Column < preLastGridIndex.Column ? 270 :
                  90;

               // The attack is played from the world position of the final tile with a fixed 0.5s
               // duration.
               Vector3 localPosition = MapViewUtils.GetWorldPosition(mapView, lastGridIndex);

               attackAnimation = new UnitAttackAnimation(unit, enemy, 0.5f, angle, localPosition);
            }

            unitAttackMapAction.Animations.Add(new AnimationControl{Animation = attackAnimation, TimeToStart = 0f, MovePathIndex = -1});
         }

         return listOfMapActions;
      }

      /// <summary>
      /// Builds a move animation along the path. Each EnemyReaction and Collect sub-action becomes
      /// its own event, timed against that move; other sub-action types are ignored. The move event
      /// is appended last.
      /// </summary>
      public static List<MapActionEvent> CreateAnimationForUnitMove(LogicActionModel action, IMapView mapView)
      {
         List<MapActionEvent> listOfMapActions = new List<MapActionEvent>();

         MapManager mapManager = MapManager.Instance;
         IUnitView unit = mapManager.GetMapObjectByModelId<IUnitView>((ServerEntityKey) action.Params["UnitId"]);
         // The value is unboxed as int before conversion, so Params["UnitType"] must hold a boxed
         // int.
         UnitType unitType = (UnitType) (int) action.Params["UnitType"];

         List<GridIndex> path = (List<GridIndex>) action.Params["Path"];
         // Later code indexes localPath with a tile's position in path, so the two lists must line
         // up entry by entry.
         List<Vector3> localPath = MapViewUtils.ConvertPathToLocalCoords(path, mapView);

         // This single move animation is shared with the reaction and collect builders, whose
         // start times come from its time-at-position queries.
         UnitMoveAnimation moveAnimation = new UnitMoveAnimation(localPath, unit);

         AnimationControl moveAnimControl = new AnimationControl
         {
            Animation = moveAnimation, 
            TimeToStart = 0f,
            MovePathIndex = -1
         };

         MapActionEvent moveMapAction = new MapActionEvent {Action = action};
         moveMapAction.Animations.Add(moveAnimControl);


         for (int i = 0 ; i < action.SubActions.Count; i++)
         {
            LogicActionModel subAction = action.SubActions[i];

            if (subAction.Type == ActionType.EnemyReaction)
            {
               MapActionEvent enemyReactionMapAction = CreateAnimationsForEnemyReaction(subAction, moveAnimation, mapView, unit, unitType, path);

               listOfMapActions.Add(enemyReactionMapAction);
            }
            else if (subAction.Type == ActionType.Collect)
            {
               GridIndex tile = (GridIndex) subAction.Params["CollectOnTile"];

               ICollectibleView collectible = mapManager.GetMapObjectByModelId<ICollectibleView>((ServerEntityKey) subAction.Params["CollectableId"]);
               CollectAnimation collectAnimation = new CollectAnimation(collectible);

               // IndexOf gives the first occurrence of the tile, so a path that revisits a tile
               // times the pickup at its first visit.
               int index = path.IndexOf(tile);
               float duration = moveAnimation.GetTimeFromNearestPositionOnPath(localPath[index]);
               // The pickup starts its prepare phase before the unit arrives so the collect lands
               // on arrival. For example, arrival at 0.4s with a 0.6s prepare gives -0.2s, which
               // the shift below handles.
               float timeToStart = duration - collectAnimation.PrepareDuration;

               AnimationControl collectAnimControl = new AnimationControl
               {
                  Animation = collectAnimation, 
                  TimeToStart = timeToStart,
                  MovePathIndex = index
               };

               MapActionEvent collectMapAction = new MapActionEvent {Action = subAction};
               collectMapAction.Animations.Add(collectAnimControl);

               listOfMapActions.Add(collectMapAction);
            }
         }

         // If there are some animations that starts before move animation (when TimeToStart < 0), then move them to start after 0s.
         float minimalStartTime = 0f;
         // minimalStartTime starts at 0, so only negative start times are recorded. The move event
         // is not in the list yet and is handled separately.
         for (int i = 0; i < listOfMapActions.Count; i++)
         {
            MapActionEvent mapAction = listOfMapActions[i];
            for (int j = 0; j < mapAction.Animations.Count; j++)
            {
               AnimationControl animControl = mapAction.Animations[j];
               if (animControl.TimeToStart < minimalStartTime)
               {
                  minimalStartTime = animControl.TimeToStart;
               }
            }
         }

         if (minimalStartTime < 0)
         {
            // Shifting the move together with every other control keeps their relative timing. For
            // example, an earliest start of -0.2s moves the move to 0.2s and that collect to 0.
            moveAnimControl.TimeToStart += -minimalStartTime;

            for (int i = 0; i < listOfMapActions.Count; i++)
            {
               MapActionEvent mapAction = listOfMapActions[i];
               for (int j = 0; j < mapAction.Animations.Count; j++)
               {
                  AnimationControl animControl = mapAction.Animations[j];
                  animControl.TimeToStart += -minimalStartTime;
               }
            }
         }

         // The move event is added only after the shift loop, so its control is shifted once, not
         // twice.
         listOfMapActions.Add(moveMapAction);
         return listOfMapActions;
      }

      /// <summary>
      /// Builds one event for an enemy firing at a unit. A null movePath plays aim, shot and
      /// projectile in sequence from the unit's aim point. Otherwise the enemy is treated as
      /// hidden, with no aim and a shot at time 0, and the projectile spawns over the path's last
      /// tile.
      /// </summary>
      public static List<MapActionEvent> CreateAnimationsForEnemyAttack(LogicActionModel action, IMapView mapView, GridIndex[] movePath)
      {
         List<MapActionEvent> listOfMapActions = new List<MapActionEvent>();

         MapActionEvent mapAction = new MapActionEvent {Action = action};
         listOfMapActions.Add(mapAction);

         MapManager mapManager = MapManager.Instance;
         IEnemyWeaponView enemy = mapManager.GetMapObjectByModelId<IEnemyWeaponView>((ServerEntityKey) action.Params["EnemyId"]);
         IUnitView unit = mapManager.GetMapObjectByModelId<IUnitView>((ServerEntityKey) action.Params["UnitId"]);
         UnitType unitType = (UnitType) (int) action.Params["UnitType"];

         if (movePath == null)
         {
            // shouldPlayInAdvance is false, so the aim starts at 0 with zero duration and no
            // scaling.
            var aimAnimControl = CreateAimAnimation(enemy, unit, unitType, unit.AimPoint.position, 0f, 0f, false, false, -1);
            mapAction.Animations.Add(aimAnimControl);

            // Start and end both equal the aim's prepare time, so the shot starts at that time
            // minus its own prepare time and fires as aiming completes. Because shouldScale is
            // false, the start may be negative.
            var shootAnimationsControl = CreateShootAnimations(enemy, unit, unitType, aimAnimControl.Animation.PrepareDuration, aimAnimControl.Animation.PrepareDuration, 1, false, new List<int> { -1 });
            mapAction.Animations.AddRange(shootAnimationsControl);

            if (shootAnimationsControl != null && shootAnimationsControl.Count == 1)
            {
               var projectileAnimation = shootAnimationsControl[0];
               // The projectile starts at the shot's prepare time. With no move animation and no
               // path, it spawns at the target's aim point.
               var projectileAnimationsControl = CreateProjectileAnimations(enemy, unit, unitType, mapView, null, null, projectileAnimation.Animation.PrepareDuration, projectileAnimation.Animation.PrepareDuration, 1, false, new List<int> { -1 });
               mapAction.Animations.AddRange(projectileAnimationsControl);
            }
         }
         else
         {
            // With no aim phase, this single shot starts at minus its prepare time, since
            // shouldScale is false.
            var hiddenEnemyShootingAnims = CreateShootAnimations(enemy, unit, unitType, 0, 0, 1, false, new List<int> { -1 });
            mapAction.Animations.AddRange(hiddenEnemyShootingAnims);

            if (hiddenEnemyShootingAnims != null && hiddenEnemyShootingAnims.Count == 1)
            {
               var hiddenEnemyProjectileAnims = hiddenEnemyShootingAnims[0];
               // Because movePath is passed, the projectile spawns over the final path tile at the
               // target's height.
               var hiddenEnemyShootingProjectile = CreateProjectileAnimations(enemy, unit, unitType, mapView, null, movePath, hiddenEnemyProjectileAnims.Animation.PrepareDuration, hiddenEnemyProjectileAnims.Animation.PrepareDuration, 1, false, new List<int> { -1 });
               mapAction.Animations.AddRange(hiddenEnemyShootingProjectile);
            }
         }



         return listOfMapActions;
      }

      /// <summary>
      /// Builds the event for an enemy firing at a unit while it moves. Shots are spread between
      /// the times the unit passes StartPoint and EndPoint, and an aim animation covers the whole
      /// firing window.
      /// </summary>
      private static MapActionEvent CreateAnimationsForEnemyReaction(LogicActionModel enemyReaction, UnitMoveAnimation moveAnim, IMapView mapView, IUnitView unit, UnitType unitType, List<GridIndex> path)
      {
         MapActionEvent mapAction = new MapActionEvent {Action = enemyReaction};

         MapManager mapManager = MapManager.Instance;
         GridIndex startTile = (GridIndex) enemyReaction.Params["StartPoint"];
         GridIndex endTile = (GridIndex) enemyReaction.Params["EndPoint"];

         List<ShotInfoVO> shots = (List<ShotInfoVO>) enemyReaction.Params["ShotInfo"];
         int shotAmount = shots.Count;

         // Each shot gets the index of its tile in the move path, used as the MovePathIndex of its
         // controls.
         List<int> movePathIndexes = GetMovePathIndexes(shots, path);

         IEnemyWeaponView enemy = mapManager.GetMapObjectByModelId<IEnemyWeaponView>((ServerEntityKey) enemyReaction.Params["EnemyId"]);
         
         // Both times come from the position on the move path nearest to the tile's world
         // position, so they share the move animation's clock.
         float startTime = moveAnim.GetTimeFromNearestPositionOnPath(MapViewUtils.GetWorldPosition(mapView, startTile));
         float endTime = moveAnim.GetTimeFromNearestPositionOnPath(MapViewUtils.GetWorldPosition(mapView, endTile));

         float delay = 0f;
         if (enemy.IsHidden)
         {
             int index = movePathIndexes[0];
             var pos = moveAnim.Path[index];
             // A hidden enemy's shots are delayed by its aiming time minus half of one path
             // segment's time. For example, a 3s move over 4 points gives 1s per segment; with
             // 0.8s of aiming the delay is 0.8 - 0.5 = 0.3s.
             delay = enemy.GetAimingDuration(pos, unitType) - moveAnim.Duration / (moveAnim.Path.Count - 1) * 0.5f;
         }

         // At first check if weapon has projectiles defined
         List<AnimationControl> projectileAnims = CreateProjectileAnimations(enemy, unit, unitType, mapView, moveAnim, null, startTime, endTime, shotAmount, false, movePathIndexes, delay);

         // If the weapon has a projectile for this unit type, shoot controls are derived from the
         // projectile controls. Otherwise they are built directly from the same time window and
         // delay.
         List<AnimationControl> shootAnims = null;

         if (projectileAnims != null && projectileAnims.Count > 0)
         {
             mapAction.Animations.AddRange(projectileAnims);
             shootAnims = CreateShootAnimations(projectileAnims, false);
         }
         else
         {
            shootAnims = CreateShootAnimations(enemy, unit, unitType, startTime, endTime, shotAmount, false, movePathIndexes, delay);
         }
         mapAction.Animations.AddRange(shootAnims);

         // The aim is built after the shots because its window is measured from them.
         AnimationControl aimAnim = CreateAimAnimationForEnemyReaction(enemy, unit, unitType, mapView, moveAnim, shootAnims, projectileAnims);
         if (aimAnim != null)
         {
            mapAction.Animations.Add(aimAnim);
         }

         return mapAction;
      }

      /// <summary>
      /// Maps each shot's tile to its first index in the path. A tile not on the path yields -1.
      /// </summary>
      private static List<int> GetMovePathIndexes(List<ShotInfoVO> shots, List<GridIndex> path)
      {
         List<int> movePathIndexes = new List<int>();
         for (int i = 0; i < shots.Count; i++)
         {
            movePathIndexes.Add(path.IndexOf(shots[i].Tile));
         }
         return movePathIndexes;
      }

      /// <summary>
      /// Finds the earliest shoot start and the latest end among the shoot and projectile controls,
      /// and aims at the unit's position at that earliest start. Duration and start stay 0 unless
      /// the earliest control is a ShootAnimation.
      /// </summary>
      private static AnimationControl CreateAimAnimationForEnemyReaction(IEnemyWeaponView enemy, IUnitView unit, UnitType unitType, IMapView mapView, UnitMoveAnimation moveAnim, List<AnimationControl> shootAnims, List<AnimationControl> projectileAnims)
      {
         Vector3 position;

         float duration = 0f;
         float timeToStart = 0f;

         if (shootAnims != null && shootAnims.Count > 0)
         {
            AnimationControl minControl = shootAnims[0];
            float startTime = minControl.TimeToStart;
            float endTime = minControl.TimeToStart + minControl.Animation.TotalDuration;


            for (int i = 1; i < shootAnims.Count; i++)
            {
               AnimationControl control = shootAnims[i];
               if (control.TimeToStart < startTime)
               {
                  minControl = control;
                  startTime = control.TimeToStart;
               }

               // For example, shots at 0.5s and 1.5s, each lasting 1.0s, give a window from 0.5s
               // to 2.5s, so the aim lasts 2.0s.
               if (endTime < control.TimeToStart + control.Animation.TotalDuration)
               {
                  endTime = control.TimeToStart + control.Animation.TotalDuration;
               }
            }

            if (projectileAnims != null)
            {
                for (int i = 0; i < projectileAnims.Count; i++)
                {
                    AnimationControl control = projectileAnims[i];
                    if (endTime < control.TimeToStart + control.Animation.TotalDuration)
                    {
                        endTime = control.TimeToStart + control.Animation.TotalDuration;
                    }
                }
            }

            ShootAnimation first = minControl.Animation as ShootAnimation;
            if (first != null)
            {
               duration = endTime - startTime;
               timeToStart = minControl.TimeToStart;
            }
         }

         // The aim target is where the moving unit is at the window's start.
         position = moveAnim.GetPositionFromTime(timeToStart);
         return CreateAimAnimation(enemy, unit, unitType, position, duration, timeToStart, true, true, shootAnims[0].MovePathIndex);
      }

      /// <summary>
      /// Wraps an EnemyAimAnimation in a control. When it is played in advance, the aim starts its
      /// prepare time earlier so its main phase lines up with timeToStart.
      /// </summary>
      private static AnimationControl CreateAimAnimation(IEnemyWeaponView enemy, IUnitView unit, UnitType unitType, Vector3 position, float duration, float timeToStart, bool shouldPlayInAdvance, bool shouldScale, int movePathIndex)
      {
         IActionAnimation aimAnimation = new EnemyAimAnimation(enemy, unit, unitType, position, duration);
         // Without advance play, timeToStart is used unchanged.
         if (shouldPlayInAdvance)
         {
            // If the result is at or before minus the prepare time, no scaling happens and the
            // start stays negative. In the move builder, that negative start is later shifted
            // along with everything else.
            timeToStart -= aimAnimation.PrepareDuration;

            // When starting early would fall before 0 and some time is left before the first
            // shot, the prepare phase is sped up to fit that time instead. Example: prepare 1.0s,
            // first shot at 0.6s gives -0.4, so timeScale is 0.6 and the aim starts at 0.
            if (shouldScale && timeToStart < 0f && timeToStart > -aimAnimation.PrepareDuration)
            {
               float speedDuration = aimAnimation.PrepareDuration + timeToStart;
               float timeScale = speedDuration / aimAnimation.PrepareDuration;

               ((EnemyAimAnimation) aimAnimation).SetTimeScale(timeScale);
               timeToStart = 0f;
            }
         }

         AnimationControl aimAnimControl = new AnimationControl
         {
            Animation = aimAnimation, 
            TimeToStart = timeToStart,
            MovePathIndex = movePathIndex,
         };

         return aimAnimControl;
      }

      /// <summary>
      /// Creates shootAmount shoot controls evenly spaced from startTime to endTime, each started
      /// early by its prepare time and shifted by delay.
      /// </summary>
      private static List<AnimationControl> CreateShootAnimations(IWeaponView unit, IDestructibleView target, UnitType unitType, float startTime, float endTime, int shootAmount, bool shouldScale, List<int> movePathIndexes, float delay = 0f)
      {
         List<AnimationControl> shootAnimControls = new List<AnimationControl>();
         // For example, a start of 1s, an end of 3s and 3 shots give a 1s spacing, so the slots
         // are 1s, 2s and 3s. With one shot only the startTime slot is used.
         float timeBetweenShoots = (endTime - startTime) / Math.Max(1, shootAmount - 1); // to prevent div by zero if shootAmount is 1

         for (int i = 0; i < shootAmount; i++)
         {
            IActionAnimation shootAnimation = new ShootAnimation(target.AimPoint.position, unitType, unit);
            // Subtracting the prepare time makes the shot's firing moment fall on its slot.
            float animTimeToStart = startTime + timeBetweenShoots * i - shootAnimation.PrepareDuration;
            animTimeToStart += delay;

            // Scaling shortens the whole animation rather than cutting it. For example, a 1.0s
            // Duration with a start of -0.25s gives a timeScale of 0.75 and a start of 0.
            if (shouldScale && animTimeToStart < 0)
            {
               float speedDuration = shootAnimation.Duration + animTimeToStart;
               float timeScale = speedDuration / shootAnimation.Duration;

               shootAnimation.SetTimeScale(timeScale);
               animTimeToStart = 0;
            }

            AnimationControl shootAnimControl = new AnimationControl
            {
               Animation = shootAnimation,
               TimeToStart = animTimeToStart,
               MovePathIndex = movePathIndexes[i]
            };

            shootAnimControls.Add(shootAnimControl);
         }

         return shootAnimControls;
      }

      /// <summary>
      /// Builds one shoot control for each ProjectileAnimation control, using its target point,
      /// target type and weapon, and starts it prepare time before the projectile. Controls of
      /// other animation types are skipped.
      /// </summary>
      private static List<AnimationControl> CreateShootAnimations(List<AnimationControl> projectileAnims, bool shouldScale)
      {
            List<AnimationControl> shootAnimControls = new List<AnimationControl>();
            for (int i = 0; i < projectileAnims.Count; i++)
            {
                AnimationControl control = projectileAnims[i];
                ProjectileAnimation projectileAnim = control.Animation as ProjectileAnimation;
                if (projectileAnim != null)
                {
                    float timeScale;

                    UnitType targetType = projectileAnim.TargetType;
                    IWeaponView destroyed = projectileAnim.EnemyView;
                    IActionAnimation shootAnimation = new ShootAnimation(projectileAnim.TargetPoint, targetType, destroyed);
                    float animTimeToStart = control.TimeToStart - shootAnimation.PrepareDuration;

                    if (shouldScale && animTimeToStart < 0)
                    {
                        float speedDuration = shootAnimation.Duration + animTimeToStart;
                        timeScale = speedDuration / shootAnimation.Duration;

                        shootAnimation.SetTimeScale(timeScale);
                        animTimeToStart = 0;
                    }

                    AnimationControl shootAnimControl = new AnimationControl
                    {
                        Animation = shootAnimation,
                        TimeToStart = animTimeToStart,
                        MovePathIndex = control.MovePathIndex
                    };

                    shootAnimControls.Add(shootAnimControl);
                }
            }

            return shootAnimControls;
      }

      /// <summary>
      /// Creates projectile controls on the same even spacing as the shots. A shot gets no control
      /// when the weapon has no projectile for the unit type, so the list can be shorter than
      /// shootAmount or empty.
      /// </summary>
      private static List<AnimationControl> CreateProjectileAnimations(IWeaponView weapon, IDestructibleView target, UnitType unitType, IMapView mapView, UnitMoveAnimation moveAnim, GridIndex[] movePath, float startTime, float endTime, int shootAmount, bool shouldScale, List<int> movePathIndexes, float delay = 0f)
      {
         List<AnimationControl> projectileAnimList = new List<AnimationControl>();
         float timeBetweenShoots = (endTime - startTime) / Math.Max(1, shootAmount - 1); // to prevent div by zero if shootAmount is 1

         for (int i = 0; i < shootAmount; i++)
         {
            Projectile projectileTemplate = weapon.GetProjectileForUnitType(unitType);
            if (projectileTemplate != null)
            {
               Vector3 weaponLocation;
               // The spawn point is where the moving unit is at that shot's slot, else over the
               // last move-path tile, else at the target's aim point.
               if (moveAnim != null)
               {
                  weaponLocation = moveAnim.GetPositionFromTime(startTime + timeBetweenShoots * i);
               }
               else if (movePath != null)
               {
                  weaponLocation = MapViewUtils.GetWorldPosition(mapView, movePath[movePath.Length - 1]);
               }
               else
               {
                  weaponLocation = target.AimPoint.position;
               }

               // Only x and z come from weaponLocation; the height is the target's aim point.
               Vector3 projectileSpawnPoint = new Vector3(weaponLocation.x, target.AimPoint.position.y, weaponLocation.z); //The same height as target

               IActionAnimation projectileAnimation = new ProjectileAnimation(projectileTemplate, weapon, projectileSpawnPoint, target.Object, unitType);
               float animTimeToStart = startTime + timeBetweenShoots * i;

               if (moveAnim != null)
               {
                  // During a move, the projectile is started early by its full flight time so it
                  // reaches the unit at the slot time.
                  animTimeToStart -= projectileAnimation.TotalDuration;
               }

               animTimeToStart += delay;

               // The same scaling as for shots applies, based on the projectile's Duration.
               if (shouldScale && animTimeToStart < 0)
               {
                  float speedDuration = projectileAnimation.Duration + animTimeToStart;
                  float timeScale = speedDuration / projectileAnimation.Duration;

                  projectileAnimation.SetTimeScale(timeScale);
                  animTimeToStart = 0;
               }

               AnimationControl projectileAnimControl = new AnimationControl
               {
                  Animation = projectileAnimation,
                  TimeToStart = animTimeToStart,
                  MovePathIndex = movePathIndexes[i]
               };

               projectileAnimList.Add(projectileAnimControl);
            }
         }

         return projectileAnimList;
      }

      /// <summary>
      /// Plays the unit's destruction immediately. MovePathIndex points to the last path tile, or
      /// is -1 without a path.
      /// </summary>
      public static List<MapActionEvent> CreateAnimationForUnitDestroyed(LogicActionModel action, GridIndex[] movePath)
      {
         List<MapActionEvent> listOfMapActions = new List<MapActionEvent>();

         MapActionEvent mapAction = new MapActionEvent {Action = action};
         listOfMapActions.Add(mapAction);

         var unitId = (ServerEntityKey) action.Params["UnitId"];

         UnitDestroyedAnimation animation = new UnitDestroyedAnimation(MapManager.Instance.GetMapObjectByModelId<IUnitView>(unitId));
         mapAction.Animations.Add(new AnimationControl {TimeToStart = 0f, Animation = animation, MovePathIndex = movePath == null ? -1 : movePath.Length - 1});

         return listOfMapActions;
      }

      /// <summary>
      /// Plays the enemy's destruction at time 0; isActionCameraOff is passed through to the
      /// animation.
      /// </summary>
      public static List<MapActionEvent> CreateAnimationForEnemyDestroyed(LogicActionModel action, bool isActionCameraOff)
      {
         List<MapActionEvent> listOfMapActions = new List<MapActionEvent>();

         MapActionEvent mapAction = new MapActionEvent {Action = action};
         listOfMapActions.Add(mapAction);

         var enemyId = (ServerEntityKey) action.Params["EnemyId"];

         EnemyDestroyedAnimation animation = new EnemyDestroyedAnimation(MapManager.Instance.GetMapObjectByModelId<IDestructibleView>(enemyId), isActionCameraOff);
         mapAction.Animations.Add(new AnimationControl {TimeToStart = 0f, Animation = animation, MovePathIndex = -1});

         return listOfMapActions;
      }

      /// <summary>
      /// Plays an air-strike rocket at the support tool's tile, then each enemy destruction from
      /// EnemyDestroyed sub-actions once the strike ends. Other sub-action types are ignored.
      /// </summary>
      public static List<MapActionEvent> CreateAnimationsAirStrikeAttack(LogicActionModel action, IMapView mapView, bool isActionCameraOff)
      {
         List<MapActionEvent> listOfMapActions = new List<MapActionEvent>();

         MapActionEvent mapAction = new MapActionEvent {Action = action};
         listOfMapActions.Add(mapAction);

         int supportToolId = (int) action.Params["SupportToolId"];
         GridIndex supportToolPosition = (GridIndex) action.Params["SupportToolPosition"];
         Vector3 localPosition = MapViewUtils.GetWorldPosition(mapView, supportToolPosition);

         // The rocket prefab is looked up by the support tool id stored in Params.
         AirStrikeRocket airStrikeRocketPrefab = SupportToolsManager.Instance.GetPrefab<AirStrikeRocket>(supportToolId);
         AirStrikeAttackAnimation animation = new AirStrikeAttackAnimation(localPosition, airStrikeRocketPrefab);
         mapAction.Animations.Add(new AnimationControl {TimeToStart = 0f, Animation = animation, MovePathIndex = -1});

         List<MapActionEvent> enemyDestroyedMapActions = new List<MapActionEvent>();

         foreach (LogicActionModel subAction in action.SubActions)
         {
            switch (subAction.Type)
            {
               case ActionType.EnemyDestroyed:
                  enemyDestroyedMapActions.AddRange(CreateAnimationForEnemyDestroyed(subAction, isActionCameraOff));
                  break;
            }
         }

         for (int i = 0; i < enemyDestroyedMapActions.Count; i++)
         {
            MapActionEvent enemyDestroyedMapAction = enemyDestroyedMapActions[i];
            for (int j = 0; j < enemyDestroyedMapAction.Animations.Count; j++)
            {
               AnimationControl animControl = enemyDestroyedMapAction.Animations[j];
               // Every destruction is delayed by the strike's total duration. For example, a 2.5s
               // strike makes each destruction start at 2.5s.
               animControl.TimeToStart += animation.TotalDuration;
            }
         }

         listOfMapActions.AddRange(enemyDestroyedMapActions);

         return listOfMapActions;
      }

   }
}
