/*
 * Camera view that drives an optional CameraRig. SetRig stores the rig and gives it this view's
 * camera. Each frame, Update passes deltaTime to the rig, and gizmo drawing is forwarded to it.
 * Disabling the view clears the rig, so SetRig must be called again after the view is re-enabled.
 */
using com.elroria.actionRTS.contexts.gameplay.view.views.map.camera;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class ActionCameraView : CameraView
    {
        private CameraRig cameraRig;

        public bool HasRig
        {
            get { return cameraRig != null; }
        }

        public void OnDisable()
        {
            SetRig(null);
        }

        public override void Update()
        {
            base.Update();

            if (HasRig)
            {
                cameraRig.Update(Time.deltaTime);
            }
        }

        public void OnDrawGizmos()
        {
            if (HasRig)
            {
                cameraRig.DrawGizmos();
            }
        }

        public void SetRig(CameraRig rig)
        {
            cameraRig = rig;

            if (HasRig)
            {
                cameraRig.SetCamera(Camera);
            }
        }
    }
}
