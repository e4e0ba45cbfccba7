/*
 * Slides the camera sideways so that the ground point it looks at moves toward the target's ground
 * position. The camera's height and rotation stay unchanged. The speed comes from the constructor,
 * or from the configuration in SetConfiguration when it is negative, as with the default -1.
 */
using com.elroria.actionRTS.configurations;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.camera
{
    public class FollowingCameraRig : CameraRig
    {
        private float _followingSpeed;

        private ActionCameraConfiguration.FollowingCameraRigConfig RigConfig
        {
            get { return Configuration.FollowingCameraRigConfiguration; }
        }

        public FollowingCameraRig(float followingSpeed = -1f)
        {
            _followingSpeed = followingSpeed;
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            Vector3 position = CalculateCameraPointAtZeroPlane();
            position.y = 0;

            Vector3 targetPosition = Target.Position;
            targetPosition.y = 0;
            // The step is deltaTime times the remaining distance times the speed, so the approach
            // slows as the gap closes. With distance 10, speed 2 and deltaTime 0.1, the step is 2
            // units.
            Vector3 newPosition = Vector3.MoveTowards(position, targetPosition, deltaTime * Vector3.Distance(position, targetPosition) * _followingSpeed);

            // Applying only the ground-point delta shifts the camera by the same horizontal
            // offset, so its viewing angle is kept.
            Camera.transform.position += (newPosition - position);
        }

        private Vector3 CalculateCameraPointAtZeroPlane()
        {
            Ray ray = new Ray(Camera.transform.position, Camera.transform.forward);
            Plane plane = new Plane(Vector3.up, Vector3.zero);
            float distance;
            // When the view ray is parallel to the ground or points away from it, the origin is
            // used as the look point.
            return plane.Raycast(ray, out distance) ? ray.GetPoint(distance) : Vector3.zero;
        }

        public override void SetConfiguration(ActionCameraConfiguration configuration)
        {
            base.SetConfiguration(configuration);

            if (_followingSpeed < 0)
            {
                _followingSpeed = RigConfig.followingTargetSpeed;
            }
        }
    }
}
