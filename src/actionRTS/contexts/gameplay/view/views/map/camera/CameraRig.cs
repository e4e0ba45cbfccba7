/*
 * Base class for rigs that drive a camera toward a CameraTarget. The owner sets the camera,
 * configuration and target. It then calls Update each frame, which refreshes the target and runs
 * OnUpdate only while a target is set. Subclasses read Camera and Configuration in OnUpdate, so
 * both must be set before the first Update that has a target.
 */
using com.elroria.actionRTS.configurations;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.camera
{
    public abstract class CameraRig
    {
        protected Camera Camera { get; private set; }
        protected ActionCameraConfiguration Configuration { get; private set; }

        protected CameraTarget Target { get; private set; }
        protected bool HasTarget
        {
            get { return Target != null; }
        }

        public virtual void SetCamera(Camera camera)
        {
            Camera = camera;
        }

        public virtual void SetConfiguration(ActionCameraConfiguration configuration)
        {
            Configuration = configuration;
        }

        public virtual void SetTarget(CameraTarget target)
        {
            Target = target;
        }

        public void Update(float deltaTime)
        {
            if (HasTarget)
            {
                Target.Update(deltaTime);
                OnUpdate(deltaTime);
            }
        }

        public void DrawGizmos()
        {
            if (HasTarget)
            {
                OnDrawGizmos();
            }
        }

        protected virtual void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            // Shows the target bounds as a yellow wire box.
            Gizmos.DrawWireCube(Target.Bounds.center, Target.Bounds.size);
        }

        protected virtual void OnUpdate(float deltaTime)
        {
        }
    }
}
