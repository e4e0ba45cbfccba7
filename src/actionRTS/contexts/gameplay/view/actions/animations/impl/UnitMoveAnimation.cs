/*
 * Moves a unit along a path in two phases: first it turns toward the second path point, then it
 * follows the path, with both lengths taken from the unit view. Play starts the turn. Update
 * starts the movement once the turn time has passed and ends the animation at the total time. The
 * time helpers convert between path times and this animation's timeline by adding or removing the
 * turning phase.
 */
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions.animations.impl
{
    public class UnitMoveAnimation : IActionAnimation
    {
        private float elapsedTime;
        private bool isPreparing;
        private bool isPlaying;

        public UnitMoveAnimation(List<Vector3> path, IUnitView unit)
        {
            // The path is copied, and it must hold at least two points because index 1 is read
            // here and in Play.
            Path = new List<Vector3>(path);
            Unit = unit;
            PrepareDuration = unit.GetUnitRotationDuration(Path[1]);
            Duration = unit.GetMovingDuration(Path);
        }

        public List<Vector3> Path
        {
            get;
            private set;
        }

        public IUnitView Unit
        {
            get;
            private set;
        }

        public float PrepareDuration
        {
            get;
            private set;
        }

        public float Duration
        {
            get;
            private set;
        }

        public float TotalDuration
        {
            get { return Duration + PrepareDuration; }
        }

        public float CurrentPercent
        {
            get { return Unit.GetMovingProgress(); }
        }

        public bool IsPreparing
        {
            get
            {
                // True from Play until the movement starts.
                return isPreparing;
            }
        }

        public void Play()
        {
            elapsedTime = 0;
            isPlaying = true;
            isPreparing = true;

            Unit.RotateToLookAtPoint(Path[1]);
            Unit.ReturnToDefaultRotation();
        }

        private void StartMoving()
        {
            Unit.Move(Path);
        }

        public void SetTimeScale(float factor)
        {
        }

        public void Update(float deltaTime)
        {
            if (isPlaying)
            {
                elapsedTime += deltaTime;

                // Both checks can pass in the same frame, so a zero-length move starts and ends
                // together.
                if (isPreparing && elapsedTime >= PrepareDuration)
                {
                    isPreparing = false;
                    StartMoving();
                }

                if (elapsedTime >= TotalDuration)
                    isPlaying = false;
            }
        }

        public float GetTimeFromNearestPositionOnPath(Vector3 pos)
        {
            return Unit.GetTimeFromNearestPositionOnPath(Path, pos) + PrepareDuration;
        }

        public Vector3 GetPositionFromTime(float time)
        {
            // Times inside the turning phase clamp to 0. With a 0.5 s turn, 0.3 gives the path
            // start and 1.5 gives the point 1.0 s into the move.
            return Unit.GetPositionForMovement(Path, Mathf.Max(0, time - PrepareDuration));
        }

        public void Stop()
        {
            // Movement is only stopped if it has begun; a stop during the turn just ends playback.
            if (!isPreparing)
                Unit.StopMovement();
            isPlaying = false;
        }
    }
}
