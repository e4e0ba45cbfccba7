/*
 * Eases the camera each update toward a point that orbits the target's bounds center, far enough
 * away that the bounds width fits the view. It also turns the camera toward that center, with both
 * moves damped by configuration.
 */
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.extensions;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.camera
{
    public class ActionCameraRig : CameraRig
    {
        private ActionCameraConfiguration.ActionCameraRigConfig RigConfig
        {
            get { return Configuration.ActionCameraRigConfiguration; }
        }

        private Vector3 WantedPosition
        {
            get
            {
                Vector3 center = Target.Bounds.center;
                // Twice the distance from the target position to the bounds center serves as the
                // width to keep in view.
                float bordersWidth = Vector3.Distance(Target.Position, Target.Bounds.center) * 2;
                float screenRatio = Screen.width * 1.0f / Screen.height;
                float spreadTanAngle = Mathf.Tan(Mathf.Deg2Rad * Camera.fieldOfView * 0.5f);
                // Half the width, divided by the aspect ratio and the tangent of half the vertical
                // field of view, gives the fitting distance. With width 10, ratio 2 and a tangent
                // of 0.5, that is 5 / 2 / 0.5 = 5.
                float width = bordersWidth * 0.5f / screenRatio / spreadTanAngle;

                Vector3 wantedPosition = Target.TransformPoint(RigConfig.offset);
                Vector3 toCenter = Target.Forward;
                Vector3 toWantedPosition = center - Target.Position;

                float angle = Vector3.Angle(toCenter, toWantedPosition);
                // The cross product's y sign turns the unsigned angle into a signed turn about the
                // up axis.
                angle *= Vector3.Cross(toCenter, toWantedPosition).y < 0 ? -1 : 1;

                wantedPosition = CSVector3.RotateAroundPivot(wantedPosition, Target.Position, Vector3.up, angle);

                Vector3 direction = (wantedPosition - center).normalized;
                // The fitting distance plus the margin is never allowed below minDistance.
                return center + direction * Mathf.Max(width + RigConfig.distanceMargine, RigConfig.minDistance);
            }
        }

        private Quaternion WantedRotation
        {
            get { return Quaternion.LookRotation(Target.Bounds.center - WantedPosition, Vector3.up); }
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            // The interpolation factor is deltaTime times damping, so larger damping closes the
            // gap faster each frame.
            Camera.transform.position = Vector3.Lerp(Camera.transform.position, WantedPosition, deltaTime * RigConfig.damping);
            Camera.transform.rotation = Quaternion.Slerp(Camera.transform.rotation, WantedRotation,
                deltaTime * RigConfig.rotationDamping);
        }
    }
}
