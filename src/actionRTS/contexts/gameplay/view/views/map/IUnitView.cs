/*
 * Unit view contract that combines weapon and destructible views with movement, turret and
 * highlight control, unit sounds, and duration queries that tell callers in advance how long
 * rotating, moving, preparing to shoot and shooting will take.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.audio.enums;
using UnityEngine;
using com.elroria.actionRTS.contexts.gameplay.model.map;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map
{
    public interface IUnitView : IWeaponView, IDestructibleView
    {
        bool IsHighlited { get; }
        bool IsMoving { get; }
        bool TurretDoesNotRotate { get; }
        Projectile Projectile { get; }
        
        Transform CameraTarget { get; }
        Transform Turret { get; }
        bool IsRotating { get; }

        AudioClipEnum IdleSound { get; }
        AudioClipEnum MoveSound { get; }
        AudioClipEnum ConfirmSound { get; }
        AudioClipEnum SelectedSound { get; }

        void Highlight();
        void Unhighlight();
        void ShowShootingRange(float shooringRangeMin, float shootingRangeMax);
        void MoveShootingRangeTo(Vector3 position);
        void HideShootingRange();
        void ResetShootingRangePosition();
        void Move(List<Vector3> path);
        /// <summary>
        /// Overloads the ShootAt of IWeaponView: this one takes a headquarter flag instead of a
        /// target unit type, and the flag defaults to false.
        /// </summary>
        void ShootAt(Vector3 target, bool isTargetHeadquarter = false);
        void RotateToLookAtPoint(Vector3 pointToLookAt);
        void StopMovement();
        void ReturnToDefaultRotation();
        float GetUnitRotationDuration(Vector3 pointToLookAt);
        float GetMovingDuration(List<Vector3> path);
        /// <summary>
        /// Also overloads GetShootingDuration: this one takes a target Transform, while the
        /// IWeaponView one takes a point and a target type.
        /// </summary>
        float GetShootingDuration(Transform target);
        float GetPrepareShootingDuration(Vector3 currentPoint,Vector3 pointToLookAt, float rotation);
        /// <summary>
        /// This method and the next convert between path and time: one gives the time at the path
        /// point nearest a position, the other gives the position at a given time.
        /// </summary>
        float GetTimeFromNearestPositionOnPath(List<Vector3> path, Vector3 pos);
        Vector3 GetPositionForMovement(List<Vector3> path, float time);
        float GetMovingProgress();
    }
}
